/*
 * A role record: an id plus name, type name and description strings.
 */
namespace B2BPropLayer.Classes
{
    public class PLAdminRole
    {

        public int Role_Id { get; set; }
        public string RoleName { get; set; }
        public string TypeName { get; set; }
        public string Description { get; set; }
    }
}
