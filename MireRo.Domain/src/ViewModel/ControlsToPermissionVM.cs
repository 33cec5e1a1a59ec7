/*
 * Links one control to one permission (table ControlsToPermissions).
 */
namespace MireRo.Domain.ViewModel
{
    public class ControlsToPermissionVM
    {
        public int FenbeVoID { get; set; }
        public int ControlID { get; set; }
        public int PermissionID { get; set; }
    }
}
