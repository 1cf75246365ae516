/*
 * Provides Entity Framework test doubles. InMemoryDbSet keeps rows in an ObservableCollection that
 * also serves as Local, and InMemoryGarnovoContext puts one such set in place of each table the
 * tests use. LINQ over a set runs as LINQ to Objects, and SaveChanges only counts its calls.
 * WithConfig seeds the account, sender and parcels that the service and view model tests expect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using AldeNia;
using SELBELIO;

namespace Tests.Helpers
{
    /// <summary>
    /// A set kept in a list; a query reads a copy of it, as a query reads the database, so rows
    /// can be removed while a query's results are enumerated.
    /// </summary>
    public class InMemoryDbSet<T> : DbSet<T>, IQueryable<T> where T : class
    {
        private readonly ObservableCollection<T> _items = new ObservableCollection<T>();

        public override ObservableCollection<T> Local { get { return _items; } }
        public override T Add(T entity) { _items.Add(entity); return entity; }
        public override T Remove(T entity) { _items.Remove(entity); return entity; }

        Type IQueryable.ElementType { get { return typeof(T); } }
        /// <summary>
        /// The expression comes from a fresh list copy each time it is read, so a query runs over a
        /// snapshot. The provider is the LINQ to Objects one, which executes expressions of that
        /// kind.
        /// </summary>
        Expression IQueryable.Expression { get { return _items.ToList().AsQueryable().Expression; } }
        IQueryProvider IQueryable.Provider { get { return _items.AsQueryable().Provider; } }
        /// <summary>
        /// Plain enumeration, unlike a query, walks the live collection.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    /// <summary>
    /// GarnovoContext with in-memory sets; SaveChanges only counts its calls.
    /// </summary>
    public class InMemoryGarnovoContext : GarnovoContext
    {
        public int SaveCount;

        /// <summary>
        /// The base constructor still gets a connection string, built by MagCommand from a command
        /// line that holds only the connection argument.
        /// </summary>
        public InMemoryGarnovoContext()
            : base(new MagCommand(new[] { "", "srv,MAGDB,sa,secret" }).GetEntityModelConnectionString("GarnovoModel"))
        {
            // Each table property is replaced by an in-memory set, so queries through these
            // properties read the lists.
            DOKUMENT_HANDLOWY = new InMemoryDbSet<DOKUMENT_HANDLOWY>();
            DOKUMENT_MAGAZYNOWY = new InMemoryDbSet<DOKUMENT_MAGAZYNOWY>();
            GarnovoConfig = new InMemoryDbSet<GarnovoConfig>();
            GarnovoPredefinedParcels = new InMemoryDbSet<GarnovoPredefinedParcels>();
            KONTAKT = new InMemoryDbSet<KONTAKT>();
            KONTRAHENT = new InMemoryDbSet<KONTRAHENT>();
            ZAMOWIENIE = new InMemoryDbSet<ZAMOWIENIE>();
            DOSTAWA_V = new InMemoryDbSet<DOSTAWA_V>();
            UZYTKOWNIK = new InMemoryDbSet<UZYTKOWNIK>();
            GarnovoOrdersInfo = new InMemoryDbSet<GarnovoOrdersInfo>();
        }

        public override int SaveChanges()
        {
            // Tests read this count to check how many saves happened. Each call reports 0 changed
            // rows.
            SaveCount++;
            return 0;
        }

        /// <summary>
        /// A context holding the account the service stand-in knows, a sender and two parcels.
        /// </summary>
        public static InMemoryGarnovoContext WithConfig()
        {
            var context = new InMemoryGarnovoContext();
            // The credentials equal ServiceStandIn's constants, so the service accepts this
            // account.
            context.GarnovoConfig.Add(new GarnovoConfig
            {
                Id = 1,
                Login = ServiceStandIn.Login,
                Password = ServiceStandIn.Password,
                ApiKey = ServiceStandIn.ApiKey,
                SenderName = "Sklep Testowy",
                SenderStreet = "Polna",
                SenderHouseNumber = "3",
                SenderZipCode = "00-950",
                SenderCity = "Warszawa",
                SenderCountry = "PL",
                SenderContactName = "Jan Nowak",
                SenderContactPhone = "600100200",
                BankAccountNumber = "11 2222 3333",
                PaymentType = "PRZELEW"
            });
            // Order matters: tests pick the second parcel by index and read the first one's
            // weight.
            context.GarnovoPredefinedParcels.Add(new GarnovoPredefinedParcels { ID = 1, Type = "Koperta", Weight = 0.5m, Length = 35, Width = 25, Height = 5 });
            context.GarnovoPredefinedParcels.Add(new GarnovoPredefinedParcels { ID = 2, Type = "Paczka", Weight = 5, Length = 40, Width = 30, Height = 20 });
            return context;
        }
    }
}
