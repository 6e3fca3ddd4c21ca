// Stand-in for the Aliyun OSS SDK (assembly Aliyun.OSS), which is not served here: only the
// upload that AliyunOssService calls. BeginPutObject sends the file with an HTTP PUT to
// <endpoint>/<bucket>/<key>; EndPutObject gives the ETag that the server answers.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Aliyun.OSS
{
    public class PutObjectResult
    {
        public string ETag { get; internal set; }
    }

    public class OssClient
    {
        readonly string endpoint;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            this.endpoint = endpoint.TrimEnd('/');
        }

        public IAsyncResult BeginPutObject(string bucketName, string key, string fileToUpload, AsyncCallback callback, object state)
        {
            var task = Task.Factory.StartNew(_ => PutObject(bucketName, key, fileToUpload), state);
            if (callback != null) task.ContinueWith(t => callback(t));
            return task;
        }

        public PutObjectResult EndPutObject(IAsyncResult asyncResult) =>
            ((Task<PutObjectResult>)asyncResult).GetAwaiter().GetResult();

        PutObjectResult PutObject(string bucketName, string key, string fileToUpload)
        {
            var request = (HttpWebRequest)WebRequest.Create(endpoint + "/" + bucketName + "/" + key);
            request.Method = "PUT";
            using (var file = File.OpenRead(fileToUpload))
            {
                request.ContentLength = file.Length;
                using (var body = request.GetRequestStream()) file.CopyTo(body);
            }
            using (var response = (HttpWebResponse)request.GetResponse())
                return new PutObjectResult { ETag = response.Headers["ETag"] };
        }
    }
}
