// Stand-in for the MvvmValidation package, which is not served here. It holds only the members
// that this product calls, written from those callers: rules keyed by the property name of their
// target expression, required rules, child validatables and the results the views read. AddRule
// and RuleResult serve GarnovoCommon's rules that a required rule can't express (an amount needed
// only while its option is on, a size above zero).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MvvmValidation
{
    /// <summary>
    /// Something that validates itself; a child validatable of a ValidationHelper.
    /// </summary>
    public interface IValidatable
    {
        Task<ValidationResult> Validate();
    }

    /// <summary>
    /// Outcome of one rule.
    /// </summary>
    public class RuleResult
    {
        public bool IsValid { get; private set; }
        public string Message { get; private set; }

        public static RuleResult Assert(bool condition, string message)
        {
            return new RuleResult { IsValid = condition, Message = condition ? null : message };
        }
    }

    /// <summary>
    /// Messages of the failed rules, with the target each belongs to.
    /// </summary>
    public class ValidationResult
    {
        internal ValidationResult(IEnumerable<KeyValuePair<string, string>> errors)
        {
            Errors = errors.ToList();
        }

        internal List<KeyValuePair<string, string>> Errors { get; private set; }

        public bool IsValid { get { return Errors.Count == 0; } }

        /// <summary>
        /// The messages, one a line.
        /// </summary>
        public override string ToString()
        {
            return string.Join(Environment.NewLine, Errors.Select(error => error.Value));
        }
    }

    public class ValidationResultChangedEventArgs : EventArgs
    {
        public ValidationResultChangedEventArgs(object target)
        {
            Target = target;
        }

        public object Target { get; private set; }
    }

    public class ValidationHelper
    {
        private class Rule
        {
            public string Target;
            public Func<RuleResult> Validate;
            public string LastMessage;
        }

        private readonly List<Rule> _rules = new List<Rule>();
        private bool _isSuppressed;

        public event EventHandler<ValidationResultChangedEventArgs> ResultChanged;

        public void AddRule(Expression<Func<object>> target, Func<RuleResult> validate)
        {
            _rules.Add(new Rule { Target = GetTargetName(target), Validate = validate });
        }

        /// <summary>
        /// Fails when the target's value is null or a blank string.
        /// </summary>
        public void AddRequiredRule(Expression<Func<object>> target, string errorMessage)
        {
            Func<object> getValue = target.Compile();
            AddRule(target, () =>
            {
                object value = getValue();
                return RuleResult.Assert(value != null && !(value is string && string.IsNullOrWhiteSpace((string)value)), errorMessage);
            });
        }

        /// <summary>
        /// Fails with the child's own messages when the child is invalid.
        /// </summary>
        public void AddChildValidatable(Expression<Func<IValidatable>> childTarget)
        {
            Func<IValidatable> getChild = childTarget.Compile();
            _rules.Add(new Rule
            {
                Target = GetTargetName(childTarget),
                Validate = () =>
                {
                    IValidatable child = getChild();
                    ValidationResult result = child == null ? null : child.Validate().Result;
                    return RuleResult.Assert(result == null || result.IsValid, result == null ? null : result.ToString());
                }
            });
        }

        /// <summary>
        /// Stops every rule from running; results then read as valid.
        /// </summary>
        public void SuppressValidation()
        {
            _isSuppressed = true;
            foreach (var rule in _rules)
            {
                SetMessage(rule, null);
            }
        }

        public ValidationResult Validate(Expression<Func<object>> target)
        {
            string targetName = GetTargetName(target);
            return Run(_rules.Where(rule => rule.Target == targetName).ToList());
        }

        public ValidationResult ValidateAll()
        {
            return Run(_rules.ToList());
        }

        public Task<ValidationResult> ValidateAllAsync()
        {
            return Task.FromResult(ValidateAll());
        }

        public ValidationResult GetResult(Expression<Func<object>> target)
        {
            return GetResult(GetTargetName(target));
        }

        public ValidationResult GetResult()
        {
            return ResultOf(_rules);
        }

        internal ValidationResult GetResult(string target)
        {
            return ResultOf(_rules.Where(rule => rule.Target == target));
        }

        private ValidationResult Run(List<Rule> rules)
        {
            if (!_isSuppressed)
            {
                foreach (var rule in rules)
                {
                    var result = rule.Validate();
                    SetMessage(rule, result.IsValid ? null : result.Message);
                }
            }
            return ResultOf(rules);
        }

        private void SetMessage(Rule rule, string message)
        {
            if (rule.LastMessage == message)
            {
                return;
            }
            rule.LastMessage = message;
            var handler = ResultChanged;
            if (handler != null)
            {
                handler(this, new ValidationResultChangedEventArgs(rule.Target));
            }
        }

        private static ValidationResult ResultOf(IEnumerable<Rule> rules)
        {
            return new ValidationResult(rules.Where(rule => rule.LastMessage != null)
                .Select(rule => new KeyValuePair<string, string>(rule.Target, rule.LastMessage)));
        }

        private static string GetTargetName(LambdaExpression expression)
        {
            Expression body = expression.Body;
            var unary = body as UnaryExpression;
            if (unary != null)
            {
                body = unary.Operand;
            }
            var member = body as MemberExpression;
            return member != null ? member.Member.Name : body.ToString();
        }
    }

    /// <summary>
    /// Serves IDataErrorInfo from a ValidationHelper's last results.
    /// </summary>
    public class DataErrorInfoAdapter
    {
        private readonly ValidationHelper _validator;

        public DataErrorInfoAdapter(ValidationHelper validator)
        {
            _validator = validator;
        }

        public string Error
        {
            get { return _validator.GetResult().ToString(); }
        }

        public string this[string columnName]
        {
            get { return _validator.GetResult(columnName).ToString(); }
        }
    }
}
