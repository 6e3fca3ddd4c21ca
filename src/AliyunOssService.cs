/*
 * Starts an upload of a local file to the configured bucket and returns at once; the outcome
 * reaches only the log, never the caller.
 */
using System;
using Aliyun.OSS;

namespace ZalnoRo
{
    /// <summary>
    /// 录音文件上传到阿里云 OSS
    /// </summary>
    public static class AliyunOssService
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 异步上传文件，结果在回调中写入日志
        /// </summary>
        public static void AsyncPutObject(string fileToUpload, string key)
        {
            var client = new OssClient(AliyunOssConfig.Endpoint, AliyunOssConfig.AccessKeyId, AliyunOssConfig.AccessKeySecret);
            // The client goes in as the state object so the callback can call EndPutObject on the
            // same instance.
            client.BeginPutObject(AliyunOssConfig.BucketName, key, fileToUpload, PutObjectCallback, client);
        }

        private static void PutObjectCallback(IAsyncResult ar)
        {
            try
            {
                // EndPutObject throws here if the upload failed, and the catch turns that into a
                // log entry instead of letting it escape the callback.
                var result = ((OssClient)ar.AsyncState).EndPutObject(ar);
                logger.Info("上传录音文件成功，ETag：" + result.ETag);
            }
            catch (Exception e)
            {
                logger.Error(e, "上传录音文件失败");
            }
        }
    }
}
