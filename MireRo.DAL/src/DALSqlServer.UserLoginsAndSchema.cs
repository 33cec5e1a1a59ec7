/*
 * User login lookups and authorization checks, built mostly on string extension methods
 * (AsQueryAtComp, InvokeAs, SCAL, GetSchemaDS) that run the SQL text they are called on. The
 * checks read the logged-in profile from UserDataLogin.UserProfile. IsAllowed decides from the
 * current user's call access rules whether a contact number may be shown, and falls back to
 * IsDBAuthorized, which accepts only developer or administrator roles. GetUserSchemaDS limits
 * schema export to SYSTEM, ADMINISTRATOR or DEVELOPER roles and returns it as one Base64 string.
 */
#define NoLocalization
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data.SqlServerCe;
using System.Data;
using MireRo.Entities;
using MireRo.RecUtils;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using CryptServices;
using System.Security.Principal;
using System.Data.SqlClient;



namespace MireRo.DAL
{
    public partial class DALSqlServer:IDAL, IDisposable
    {  
        #region Administrar Conexiones
        public void Dispose()
        {}

        #endregion

        #region Administrar Usuarios

        public List<LoginIntentsVM> GetLoginIntents()
        {
            // An EntitiesServerDB context is created for this call only and disposed by the using
            // block; the raw rows are mapped to LoginIntentsVM through GetAcortedEntities.
            using (dynamic E = new EntitiesServerDB())
            {
                IList objListIn = ((string)"SELECT ID, LOGINTSTMAMP, SUCCESS, MACHINE, [USER] FROM USERLOGIN").AsQueryAtComp((EntitiesServerDB)E, false, "");
                return GetAcortedEntities<LoginIntentsVM>((IList)objListIn);                
            }
        }
        public List<LoginUIVM> GetUserLogins() 
        {
            return ((string)"SELECT ID, USERNAME, NATIONALID, EMAILADDRESSES, FIRSTNAME, LASTNAME, HOMEPHONE, MOBILEPHONE, ROLE FROM LoginUIV").AsQueryAtComp<List<LoginUIVM>>();
        }
        public List<UserLoginRoleVM> GetUserLoginRole()
        {
             return ((string)"SELECT [ID],[USERLOGINID],[FIRSTNAME],[MIDDLENAME],[LASTNAME],[USERLOGIN],[NATIONALID],[SALT],[HASHED],[TYPE],[CHANGEPASSWORD],[PWDLASTDATE],[ACTPWDDURDAYS],[BADPWDCOUNT],[FAILEDPWDTIMESTAMP],[TIMEOUTDURATIONMS],[HOMEPHONE],[MOBILEPHONE],[FAX],[NOTES],[ROLE] FROM [dbo].[UserLoginRoleV]").AsQueryAtComp<List<UserLoginRoleVM>>(); 
        }
        private List<CallAcessRulesVM> GetCallAcessRules(int userloginid)
        {
            return ((string)"SELECT [ID],[USERLOGINID],[NAME],[RULES],[TYPEFILTER],[DTMF],[CONTACT],[ENABLED] FROM [dbo].[CAllAcessRules] WHERE ([USERLOGINID] = @userloginid)").AsQueryAtComp(userloginid).AsListCast<List<CallAcessRulesVM>>();
        }
        public bool IsAllowed(dynamic contactNumber)
        {
            // int.MinValue marks "no profile loaded". It stays that way when UserProfile is null,
            // and the rule query then runs with that value.
            int UserLoginId = int.MinValue;
            if (UserDataLogin.UserProfile != null) UserLoginId =  ((UserLoginVM)UserDataLogin.UserProfile).ID;

            using (dynamic EDB = new EntitiesServerDB())
            {
                IList objListIn =  ((string)"SELECT [ID],[USERLOGINID],[NAME],[RULES],[TYPEFILTER],[DTMF],[CONTACT],[ENABLED] FROM [CAllAcessRules] WHERE ([USERLOGINID] = " + UserLoginId.ToString() + ")").AsQueryAtComp((EntitiesServerDB)EDB, false, "");
                // With no rules, access needs both a loaded profile and IsDBAuthorized. The &&
                // stops before IsDBAuthorized when there is no profile, which matters because that
                // method casts the profile without a null check.
                if (objListIn.Count == 0)
                    return UserLoginId != int.MinValue && IsDBAuthorized();

                List<CallAcessRulesVM> rules = GetCallAcessRules((IList)objListIn);
                // Access is granted directly when every rule's Contact equals the number, alone or
                // followed by "%", "...." or "....%", compared in lower case, or when any rule's
                // Dtmf contains the number. For number 1234, rules with Contact "1234" and "1234%"
                // both pass the first test. Any other case falls back to IsDBAuthorized.
                if (rules.TrueForAll(E => (
                    (E.Contact as string).ToLower() == contactNumber.ToString().ToLower() +"%"
                    ||
                    (E.Contact as string).ToLower() == contactNumber.ToString().ToLower() 
                    ||
                    (E.Contact as string).ToLower() == contactNumber.ToString().ToLower() +"...."
                    ||
                    (E.Contact as string).ToLower() == contactNumber.ToString().ToLower() +"....%"
            ))
                    ||
                    rules.Exists(E => E.Dtmf.ToLower().Contains(contactNumber.ToString().ToLower()))

                )
                {
                    return true;
                }
                else
                {
                    return IsDBAuthorized();
                }
            }
        }
        public List<UserLoginVM> GetUserLogin()
        {
            return
            ((string)"SELECT [ID],[FIRSTNAME],[MIDDLENAME],[LASTNAME],[USERLOGIN],[NATIONALID],[SALT],[HASHED],[TYPE],[CHANGEPASSWORD],[PWDLASTDATE],[ACTPWDDURDAYS],[BADPWDCOUNT],[FAILEDPWDTIMESTAMP],[TIMEOUTDURATIONMS],[HOMEPHONE],[MOBILEPHONE],[FAX],[NOTES] FROM [USERLOGIN]").AsQueryAtComp<List<UserLoginVM>>();
        }
        public List<LoginUIVM> GetLoginUI()
        {
            return ((string)"SELECT [ID],[USERNAME],[NATIONALID],[EMAILADDRESSES],[FIRSTNAME],[LASTNAME],[HOMEPHONE],[MOBILEPHONE],[ROLE] FROM [dbo].[LoginUIV]").AsQueryAtComp<List<LoginUIVM>>(); 
        }
        public List<UserLoginRoleVM> GetUserLoginRolesVMsByUserLogin(int ID)
        {
            // The login id is bound as @ID, and the rows are converted through SCAL into
            // UserLoginRoleVM objects.
            return
                ((string)"SELECT [ID],[USERLOGINID],[ROLEID],[ROLENAME] FROM dbo.[USERLOGINROLEV] WHERE USERLOGINID=@ID").AsQueryAtComp(ID).SCAL<List<UserLoginRoleVM>>();
        }

        public List<UserLogin> GetAllUsers()
        {
            return ("select * from [USERLOGIN]").AsQueryAtComp<List<UserLogin>>();
        }

        public List<MireRo.Entities.Type> GetUserTypeForDisplay()
        {
            // Lists user types without SYSTEM, DEVELOPER and ADMIN, so those types are never
            // offered for display.
            return ("select ID,NAME FROM [TYPE] Where NAME <>'SYSTEM' and NAME <>'DEVELOPER' and NAME <>'ADMIN'").AsQueryAtComp<List<MireRo.Entities.Type>>();
        }

        public bool IsDBAuthorized()
        {            
            // This assumes a profile is loaded; a null UserProfile throws here, which is why
            // IsAllowed checks it first.
            int UserLoginId = ((UserLoginVM)UserDataLogin.UserProfile).ID;
            // An id of 0 is refused without running a query.
            if (UserLoginId == 0) return false;

            // The id is put into the query text as a quoted literal, and role names come from
            // USERROLE joined to ROLE on ROLEID.
            List<string> listRoles = ("SELECT Name FROM [USERROLE], [ROLE] WHERE USERLOGINID ='" + UserLoginId + "' AND [USERROLE].ROLEID=[ROLE].ID").AsQueryAtComp<List<string>>();
            // Names are compared in lower case, so "Administrator" and "DEVELOPER" both match; a
            // SYSTEM role is not accepted here, although GetUserSchemaDS accepts it.
            if (listRoles.FirstOrDefault(E => E.ToLower() == "developer" || E.ToLower() == "administrator") != null)
            {
                return true;
            }
            else
            {
                return false;
            }            
        }
        public string GetNationalID(string login)
        {
            // The login is bound as @login, and InvokeAs returns the NATIONALID value as a string.
            return ("SELECT NATIONALID FROM USERLOGIN  WHERE LOGIN =@login").InvokeAs<string>(login);
        }
        #endregion

        #region Administrar BD de Aplicación

        private DataSet GetSchemaDS(string tbnm, string typefilter)
         {
            // Passes the filter on to the GetSchemaDS string extension for the table name tbnm.
            return tbnm.GetSchemaDS(typefilter);
        }
        private List<DataSet> Schemaget(List<string> tables, string typefilter = "Tables,Index,NonClusteredIndex,ForeignKeys,ReferencedForeignKeys")
        {             
                  
                // Holds one DataSet per table name, in the same order as tables; an empty list
                // gives an empty result.
                List<DataSet> dss = new List<DataSet>();

                foreach (var tbnm in tables)                              
                    dss.Add(tbnm.GetSchemaDS());
                   
                return dss;

        }
        public string GetUserSchemaDS()
        {
            // Without a profile, the method throws SecurityException before running any query.
            if (UserDataLogin.UserProfile == null)
                throw new System.Security.SecurityException("Sin permisos este acceso [GetUserSchemaDS: ]");

            // Roles are loaded on first use and stored on the profile object, so later calls reuse
            // them without asking UserDataLogin again.
            if (((UserLoginVM)UserDataLogin.UserProfile).Roles == null)
                ((UserLoginVM)UserDataLogin.UserProfile).Roles = UserDataLogin.GetRoleByUser(((UserLoginVM)UserDataLogin.UserProfile).ID);

            // Role values are upper-cased before comparison, and the exception is thrown only when
            // none of SYSTEM, ADMINISTRATOR or DEVELOPER is present.
            if (((UserLoginVM)UserDataLogin.UserProfile).Roles.Find(x => x.Value.ToString().ToUpper() == "SYSTEM") == null
                  &&
                ((UserLoginVM)UserDataLogin.UserProfile).Roles.Find(x => x.Value.ToString().ToUpper() == "ADMINISTRATOR") == null
                  &&
               ((UserLoginVM)UserDataLogin.UserProfile).Roles.Find(x => x.Value.ToString().ToUpper() == "DEVELOPER") == null
                 )
                throw new System.Security.SecurityException("Sin permisos este acceso [GetUserSchemaDS: ]");

            // The list of DataSets from the query is packed into a single Base64 string by
            // Tools.DataSetToBase64SerializedStream.
            List<DataSet> dss = ((string)"SELECT Schemaget('TABLE,Index,NonClusteredIndex,ForeignKeys,ReferencedForeignKeys') AS SchemaDS").AsQueryAtComp<List<DataSet>>();
            return MireRo.Tools.DataSetToBase64SerializedStream(dss);
        }

        public string GetClientSchemaDS(string login, string password)
        {
            // Login and password are bound as parameters to dbo.fnGetClientSchemaDS, and its
            // scalar result is returned as a string.
            return ("SELECT dbo.fnGetClientSchemaDS(@login, @password)").InvokeAs<string>(login, password);
        }
        #endregion

    }
}
