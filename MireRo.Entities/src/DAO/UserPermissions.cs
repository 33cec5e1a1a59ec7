/*
 * Joins a user to one permission on a named control of a window form, for a given recording
 * server. Each field is exposed as an unchecked get/set property. Nothing here keeps the ID fields
 * and the name fields in step, so callers fill both.
 */
namespace MireRo.Entities.DAO
{
    public class UserPermissions
    {
        /// <summary>
        /// The three IDs start at -1 rather than the int default of 0. The three strings below
        /// start as null, and WindowForm is also null by default even without an initializer.
        /// </summary>
        int _fenbeVoId            = -1;
        int _userID                = -1;
        int _permissionId          = -1;
        string _username           = null;
        string _permissionName     = null;
        string _controlName        = null;
        string _windowForm;
        /// <summary>
        /// Both char fields start as '\0' until set, and no set of allowed letters is enforced
        /// here.
        /// </summary>
        char _permissionType;
        char _application;
        bool _controlIsParent;

        public int FenbeVoID
        {
            get { return _fenbeVoId; }
            set { _fenbeVoId = value; }
        }

        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public int PermissionID
        {
            get { return _permissionId; }
            set { _permissionId = value; }
        }

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public string PermissionName
        {
            get { return _permissionName; }
            set { _permissionName = value; }
        }

        public string ControlName
        {
            get { return _controlName; }
            set { _controlName = value; }
        }

        public string WindowForm
        {
            get { return _windowForm; }
            set { _windowForm = value; }
        }

        public char PermissionType
        {
            get { return _permissionType; }
            set { _permissionType = value; }
        }

        public char Application
        {
            get { return _application; }
            set { _application = value; }
        }

        public bool ControlIsParent
        {
            get { return _controlIsParent; }
            set { _controlIsParent = value; }
        }
    }
}
