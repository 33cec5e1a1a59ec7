/*
 * Holds one phone contact for a form, with plain properties and data-annotation checks on Name and
 * Number.
 */
using System.ComponentModel.DataAnnotations;

namespace MireRo.Domain.ViewModel
{
    public class ContactVM
    {
        private int contactID;
        private int fenbeVoID;
        private string name;
        private string number;

        public int ContactID
        {
            get { return contactID; }
            set { contactID = value; }
        }

        public int FenbeVoID
        {
            get { return fenbeVoID; }
            set { fenbeVoID = value; }
        }

        /// <summary>
        /// Required makes DataAnnotations validation reject a null, empty or whitespace-only Name
        /// and report this message. ContactID and FenbeVoID have no such check and read 0 when
        /// unset.
        /// </summary>
        [Required(ErrorMessage="O campo Nome é de preenchimento obrigatório.")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [Required(ErrorMessage = "O campo Número é de preenchimento obrigatório.")]
        public string Number
        {
            get { return number; }
            set { number = value; }
        }
    }
}
