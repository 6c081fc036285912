<%@ Page Language="C#" Inherits="ok_mopay_zfbsjwzzf_payRequest" %>
