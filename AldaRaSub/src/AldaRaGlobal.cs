namespace AldaRaSub
{
    /// <summary>
    /// 全局枚举 (OA web services). The values are the codes of the matching TalraRa enums:
    /// log type = BeltedorLogType, customer type = BeltedorOaEnum.BeltedorKhlx, audit module =
    /// BeltedorOaEnum.beltedorShmk, follow-up state = BeltedorOaEnum.BeltedorGjzt.
    /// </summary>
    public static class AldaRaGlobal
    {
        public enum HdhLogType
        {
            Custom_gd = 6,
            Finance_delete = 13
        }

        public enum BeltedorKhlx
        {
            Customer = 1
        }

        public enum HdhShstatus
        {
            Finance_type = 5
        }

        public enum HdhGdstatus
        {
            Finish = 2
        }
    }
}
