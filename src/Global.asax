<%@ Application Inherits="LorviVik.MvcApplication" Language="C#" %>
