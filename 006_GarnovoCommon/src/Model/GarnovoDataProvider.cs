using GarnovoCommon.Model.Exceptions;
using Newtonsoft.Json.Linq;

namespace GarnovoCommon.Model
{
    /// <summary>
    /// Base of the providers that read the Garnovo.pl service's JSON answers.
    /// </summary>
    public abstract class GarnovoDataProvider
    {
        /// <summary>
        /// An answer with status false raises GarnovoServiceError with the service's error text.
        /// </summary>
        protected void ThrowExceptionIfResponseHasErrors(JObject jsonObject)
        {
            if (!((bool)jsonObject["status"]))
            {
                throw new GarnovoServiceError((string)jsonObject["error"]);
            }
        }
    }
}
