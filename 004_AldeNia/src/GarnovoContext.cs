/*
 * Gives Entity Framework 6 access to the AldeNia entity classes, with one DbSet per class over a
 * caller-supplied connection. DbContext assigns every public DbSet property when the context is
 * constructed, so the sets are ready to query straight away.
 */
namespace AldeNia
{
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;

    public class GarnovoContext : DbContext
    {        
        /// <summary>
        /// The string passes straight to DbContext, which accepts either a full connection string
        /// or the name of one in the application configuration.
        /// </summary>
        public GarnovoContext(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// The sets are virtual, so a derived context or a test double can override them.
        /// </summary>
        public virtual DbSet<DOKUMENT_HANDLOWY> DOKUMENT_HANDLOWY { get; set; }
        public virtual DbSet<DOKUMENT_MAGAZYNOWY> DOKUMENT_MAGAZYNOWY { get; set; }
        public virtual DbSet<GarnovoConfig> GarnovoConfig { get; set; }
        public virtual DbSet<GarnovoPredefinedParcels> GarnovoPredefinedParcels { get; set; }
        public virtual DbSet<KONTAKT> KONTAKT { get; set; }
        public virtual DbSet<KONTRAHENT> KONTRAHENT { get; set; }
        public virtual DbSet<ZAMOWIENIE> ZAMOWIENIE { get; set; }
        public virtual DbSet<DOSTAWA_V> DOSTAWA_V { get; set; }
        public virtual DbSet<UZYTKOWNIK> UZYTKOWNIK { get; set; }
        public virtual DbSet<GarnovoOrdersInfo> GarnovoOrdersInfo { get; set; }
    }
}
