/*
 * Describes one product for the admin side with ids, text and SEO fields, an ordering position,
 * three timestamps and an active flag. All are unchecked auto-properties.
 */
using System;

namespace B2BPropLayer.Classes
{
    public class PLAdminProduct
    {
        public int Product_Id { get; set; }
        public int User_Id { get; set; }
        public int Category_Id { get; set; }
        public string ProductName { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public string Keyword { get; set; }
        public string PrimaryPhoto { get; set; }
        public string ProductCode { get; set; }
        /// <summary>
        /// The MRP, discount amount and discount percentage are strings, so any numeric parsing or
        /// range checking has to happen where they are used.
        /// </summary>
        public string ProductMRPAmount { get; set; }
        public string ProductDiscountAmount { get; set; }
        public string ProductDiscountPercentage { get; set; }
        public string SEO_Title { get; set; }
        public string SEO_MetaKeyword { get; set; }
        public string SEO_MetaDescription { get; set; }
        public string SEO_MarqueeText { get; set; }
        public int Position { get; set; }
        /// <summary>
        /// DateTime is a value type, so these three timestamps are never null and default to
        /// DateTime's default value.
        /// </summary>
        public DateTime Date_Created { get; set; }
        public DateTime Date_Modified { get; set; }
        public DateTime Date_ActiveAction { get; set; }
        public Boolean IsActive { get; set; }
    }
}
