/*
 * A flat record for one category with a parent id, name and description, banner and icon strings,
 * SEO text fields, a position and an active flag. All are auto-properties without validation.
 */
namespace B2BPropLayer.Classes
{
    public class PLAdminCategory
    {

        public int Category_Id { get; set; }
        public int Parent_Id { get; set; }
        public string CategoryName { get; set; }
        public string Description { get; set; }
        public string Banner { get; set; }
        public string Icon { get; set; }
        public string SEO_Title { get; set; }
        public string SEO_MetaKeyword { get; set; }
        public string SEO_MetaDescription { get; set; }
        public string SEO_MarqueeText { get; set; }
        public int Position { get; set; }
        public bool IsActive { get; set; }
    }
}
