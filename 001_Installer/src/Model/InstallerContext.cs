/*
 * Entity Framework 6 context exposing the MAG_OPERACJE_DODATKOWE table, with the column types
 * fixed in OnModelCreating.
 */
using System.Data.Entity;
using Installer.Model.Entities;

namespace Installer.Model
{
    public class InstallerContext : DbContext
    {
        /// <summary>
        /// The string is passed straight to DbContext, which accepts either a full connection
        /// string or a connection name.
        /// </summary>
        public InstallerContext(string connection)
            : base(connection)
        {
        }

        public virtual IDbSet<MAG_OPERACJE_DODATKOWE> MAG_OPERACJE_DODATKOWE { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // numeric(18,0) keeps the identity column a whole number of up to 18 digits.
            modelBuilder.Entity<MAG_OPERACJE_DODATKOWE>()
                .Property(e => e.ID_OPERACJI)
                .HasPrecision(18, 0);

            // This and every following string column are mapped as non-Unicode, that is varchar
            // rather than nvarchar.
            modelBuilder.Entity<MAG_OPERACJE_DODATKOWE>()
                .Property(e => e.KOD_GRUPY)
                .IsUnicode(false);

            modelBuilder.Entity<MAG_OPERACJE_DODATKOWE>()
                .Property(e => e.NAZWA)
                .IsUnicode(false);

            modelBuilder.Entity<MAG_OPERACJE_DODATKOWE>()
                .Property(e => e.SKROT_KLAWISZOWY)
                .IsUnicode(false);

            modelBuilder.Entity<MAG_OPERACJE_DODATKOWE>()
                .Property(e => e.KOD_OPERACJI)
                .IsUnicode(false);

            modelBuilder.Entity<MAG_OPERACJE_DODATKOWE>()
                .Property(e => e.PARAMETRY)
                .IsUnicode(false);

            modelBuilder.Entity<MAG_OPERACJE_DODATKOWE>()
                .Property(e => e.SCIEZKA)
                .IsUnicode(false);

            modelBuilder.Entity<MAG_OPERACJE_DODATKOWE>()
                .Property(e => e.INFO)
                .IsUnicode(false);
        }
    }
}
