/*
 * Reads the OSS settings from appSettings on every access, with nothing cached, so a missing key
 * yields null.
 */
using System.Configuration;

namespace ZalnoRo
{
    /// <summary>
    /// 阿里云 OSS 配置，取自 App.config 的 appSettings
    /// </summary>
    public static class AliyunOssConfig
    {
        public static string Endpoint => ConfigurationManager.AppSettings["Endpoint"];
        public static string AccessKeyId => ConfigurationManager.AppSettings["AccessKeyId"];
        public static string AccessKeySecret => ConfigurationManager.AppSettings["AccessKeySecret"];
        public static string BucketName => ConfigurationManager.AppSettings["BucketName"];

        /// <summary>
        /// 去掉协议头的 Endpoint，例如 https://oss.example 得到 oss.example
        /// </summary>
        public static string EndpointWithoutSchema
        {
            get
            {
                var endpoint = Endpoint ?? "";
                int index = endpoint.IndexOf("://");
                return index >= 0 ? endpoint.Substring(index + 3) : endpoint;
            }
        }
    }
}
