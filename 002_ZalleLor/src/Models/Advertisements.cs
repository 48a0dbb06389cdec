/*
 * Plain record for one advertisement: an embed string, a placement number, a page name and
 * optional timestamps.
 */
namespace ZalleLor.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class Advertisements
    {
        /// <summary>
        /// Key marks AdvertisementId as the identifying property.
        /// </summary>
        [Key]
        public int AdvertisementId { get; set; }
        public string EmbedCode { get; set; }
        public Nullable<int> DisplayPlace { get; set; }
        public string DisplayPage { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<System.DateTime> ModifiedDate { get; set; }
    }
}
