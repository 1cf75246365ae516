/*
 * Entity Framework mapping of the MAG_OPERACJE_DODATKOWE rows, which the installer looks up and
 * deletes by their SCIEZKA path.
 */
namespace Installer.Model.Entities
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class MAG_OPERACJE_DODATKOWE
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(TypeName = "numeric")]
        public decimal ID_OPERACJI { get; set; }

        /// <summary>
        /// The key is the pair KOD_GRUPY plus NAZWA, in column order 0 then 1; ID_OPERACJI is
        /// generated by the database but is not part of the key.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [StringLength(50)]
        public string KOD_GRUPY { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(100)]
        public string NAZWA { get; set; }

        [StringLength(30)]
        public string SKROT_KLAWISZOWY { get; set; }

        [Required]
        [StringLength(20)]
        public string KOD_OPERACJI { get; set; }

        [StringLength(255)]
        public string PARAMETRY { get; set; }

        /// <summary>
        /// Up to 260 characters; rows are matched by the file name at the end of this value.
        /// </summary>
        [StringLength(260)]
        public string SCIEZKA { get; set; }

        [StringLength(200)]
        public string INFO { get; set; }
    }
}
