/*
 * Holds one parcel preset per row: a Type label plus optional weight, height, width and length.
 * Each of these is null when not given.
 */
namespace AldeNia
{
    using System;

    public class GarnovoPredefinedParcels
    {
        public int ID { get; set; }
        public string Type { get; set; }
        public Nullable<decimal> Weight { get; set; }
        public Nullable<decimal> Height { get; set; }
        public Nullable<decimal> Width { get; set; }
        public Nullable<decimal> Length { get; set; }
    }
}
