/*
 * Describes one screen control and the permission links attached to it, as plain get/set
 * properties with no logic of their own.
 */
using System.Collections.Generic;

namespace MireRo.Domain.ViewModel
{
    public class ControlVM
    {
        private string application;
        private int controlID;
        private string description;
        private string form;
        /// <summary>
        /// IsParent is a nullable bool, so it has three states: true, false, or null when it was
        /// never set.
        /// </summary>
        private bool? isParent;
        private int fenbeVoID;
        private string name;
        /// <summary>
        /// The collection is never created here, so ControlsToPermissions reads null until a caller
        /// assigns one. The setter stores the given reference rather than copying its items.
        /// </summary>
        private ICollection<ControlsToPermissionVM> controlsToPermissions;

        public string Application
        {
            get { return application; }
            set { application = value; }
        }

        public int ControlID
        {
            get { return controlID; }
            set { controlID = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Form
        {
            get { return form; }
            set { form = value; }
        }

        public bool? IsParent
        {
            get { return isParent; }
            set { isParent = value; }
        }

        public int FenbeVoID
        {
            get { return fenbeVoID; }
            set { fenbeVoID = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public ICollection<ControlsToPermissionVM> ControlsToPermissions
        {
            get { return controlsToPermissions; }
            set { controlsToPermissions = value; }
        }
    }
}
