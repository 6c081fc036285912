namespace AldaRaSub.SubCommon
{
    /// <summary>
    /// 邮件模板所属模块 (CallalorEmailMb.CallalorMK), as listed on BeltedorEnCallalorEmailMb.CallalorMK.
    /// </summary>
    public enum EmailModular
    {
        密码取回邮件 = 1,
        欢迎邮件,
        通知邮件,
        订阅邮件,
        停止订阅邮件通知
    }
}
