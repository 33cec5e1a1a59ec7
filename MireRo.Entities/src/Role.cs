/*
 * Names a role; the constructor sets both IDs to -1 instead of 0, and Name stays null.
 */
namespace MireRo.Entities
{
    public class Role
    {
        public int FenbeVoID { get; set; }
        public int RoleID { get; set; }
        public string Name { get; set; }

        public Role()
        {
            this.FenbeVoID = -1;
            this.RoleID = -1;
            this.Name = null;
        }
    }
}
