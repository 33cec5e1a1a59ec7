<%@ Application Inherits="MireRo.Web.Client.MvcApplication" Language="C#" %>
