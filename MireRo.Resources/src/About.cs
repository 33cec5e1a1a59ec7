namespace MireRo.Resources
{
    public class About
    {

        #region "Copyright"

        /// <summary>
        /// Static, so callers read it through the class without an instance, and every read returns
        /// the same value.
        /// </summary>
        public static string AssemblyCopyright
        {
            get
            {
                return "Callazo";
            }
        }
        public static string URLCompany
        {
            get
            {
                return "http://www.callazo.example/";
            }
        }
        public static string AssemblyDescription
        {
            get
            {
                return "";
            }
        }
        #endregion "Copyright"
    }
}
