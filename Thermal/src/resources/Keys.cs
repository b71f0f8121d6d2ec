namespace Thermal.resources
{
    /// <summary>
    /// 公钥: the maker's RSA public key (XML) that registration codes are verified with. The key
    /// is not in this repository, so it stays empty and every registration check answers
    /// "not registered".
    /// </summary>
    public static class Keys
    {
        public static readonly string PublicKey = "";
    }
}
