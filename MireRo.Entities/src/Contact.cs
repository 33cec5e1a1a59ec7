/*
 * Holds a named number; the constructor sets both IDs to -1 rather than the int default of 0 and
 * leaves Name and Number null.
 */
namespace MireRo.Entities
{
    public class Contact
    {
        public int FenbeVoID { get; set; }
        public int ContactID { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }

        public Contact()
        {
            this.FenbeVoID = -1;
            this.ContactID = -1;
            this.Name = null;
            this.Number = null;
        }
    }
}
