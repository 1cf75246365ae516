/*
 * Checks the entity mappings by reading the SQL text that each LINQ query's ToString yields,
 * without running any query. One test walks ten sets and requires each to select from the dbo
 * table named by its key and to name every property of its entity type as a bracketed column. The
 * other builds three join queries and checks their join and ordering clauses.
 */
using System.Collections.Generic;
using System.Linq;
using AldeNia;
using Xunit;

namespace Tests.AldeNia
{
    /// <summary>
    /// The model's resources are checked by turning queries into SQL: no server is needed.
    /// </summary>
    public class GarnovoModelTests
    {
        /// <summary>
        /// The context as Garnovo builds it, from MagParameters' entity connection string.
        /// </summary>
        private static GarnovoContext CreateContext()
        {
            return global::Garnovo.Factory.GarnovoContext;
        }

        [Fact]
        public void EverySetTurnsIntoSqlOverItsTableWithEveryColumn()
        {
            using (var context = CreateContext())
            {
                // Each key must be the exact table name, since the check below builds the FROM
                // clause text from it.
                var queries = new Dictionary<string, IQueryable>
                {
                    { "DOKUMENT_HANDLOWY", context.DOKUMENT_HANDLOWY },
                    { "DOKUMENT_MAGAZYNOWY", context.DOKUMENT_MAGAZYNOWY },
                    { "GarnovoConfig", context.GarnovoConfig },
                    { "GarnovoPredefinedParcels", context.GarnovoPredefinedParcels },
                    { "KONTAKT", context.KONTAKT },
                    { "KONTRAHENT", context.KONTRAHENT },
                    { "ZAMOWIENIE", context.ZAMOWIENIE },
                    { "DOSTAWA_V", context.DOSTAWA_V },
                    { "UZYTKOWNIK", context.UZYTKOWNIK },
                    { "GarnovoOrdersInfo", context.GarnovoOrdersInfo }
                };

                foreach (var query in queries)
                {
                    string sql = query.Value.ToString();
                    Assert.Contains("FROM [dbo].[" + query.Key + "]", sql);
                    // Every public property of the entity type must appear as a bracketed name in
                    // the SQL, so a property with no same-named column fails this test.
                    foreach (var property in query.Value.ElementType.GetProperties())
                    {
                        Assert.Contains("[" + property.Name + "]", sql);
                    }
                }
            }
        }

        [Fact]
        public void TheRecipientsJoinsTurnIntoSql()
        {
            using (var context = CreateContext())
            {
                // Any value serves: the queries are only turned into text, never run, so no row
                // with this key is needed.
                decimal objectId = 7;
                var delivery = from document in context.DOKUMENT_MAGAZYNOWY
                               join item in context.DOSTAWA_V on document.ID_DOK_MAGAZYNOWEGO equals item.ID_DOK_MAGAZYNOWEGO
                               where document.ID_DOK_MAGAZYNOWEGO == objectId
                               select item;
                var contractor = from invoice in context.DOKUMENT_HANDLOWY
                                 join item in context.KONTRAHENT on invoice.ID_KONTRAHENTA equals item.ID_KONTRAHENTA
                                 where invoice.ID_DOKUMENTU_HANDLOWEGO == objectId
                                 select item;
                var contacts = (from item in context.KONTAKT
                                join owner in context.KONTRAHENT on item.ID_KONTRAHENTA equals owner.ID_KONTRAHENTA
                                where owner.ID_KONTRAHENTA == objectId
                                select item).OrderByDescending(x => x.DOMYSLNY);

                // Only the joined table's text is matched; the ON keys and the where value are not
                // checked.
                Assert.Contains("INNER JOIN [dbo].[DOSTAWA_V]", delivery.ToString());
                Assert.Contains("INNER JOIN [dbo].[KONTRAHENT]", contractor.ToString());
                // Checks that the OrderByDescending on DOMYSLNY reaches the SQL as a descending
                // sort.
                Assert.Contains("[DOMYSLNY] DESC", contacts.ToString());
            }
        }
    }
}
