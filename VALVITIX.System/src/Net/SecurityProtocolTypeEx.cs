namespace System.Net
{
    /// <summary>
    /// SecurityProtocolType 的扩展，数值与 SecurityProtocolType 相同（含 .NET 4.0 中没有的 TLS 1.1/1.2）
    /// </summary>
    public enum SecurityProtocolTypeEx
    {
        Ssl3 = 48,
        Tls = 192,
        Tls11 = 768,
        Tls12 = 3072
    }
}
