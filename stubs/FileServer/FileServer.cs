// Stand-in for the OSS bucket that recordings are uploaded to and for the update server: a small
// HTTP server on 127.0.0.1 that serves a folder. PUT stores the body at the request's path and
// answers with the body's MD5 as ETag; GET returns the file at the path (the query is ignored),
// or 404. Usage: mono FileServer.exe <port> <folder>
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;

namespace FileServer
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("FileServer: http://127.0.0.1:" + args[0] + "/ serves " + Path.GetFullPath(args[1]));
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port, string folder)
        {
            var root = Path.GetFullPath(folder);
            Directory.CreateDirectory(root);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    try { Serve(context, root); }
                    catch (Exception e) { Console.Error.WriteLine("FileServer: " + e.Message); }
                    finally { context.Response.Close(); }
                }
            }) { IsBackground = true, Name = "FileServer" }.Start();
            return listener;
        }

        static void Serve(HttpListenerContext context, string root)
        {
            var path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
            var response = context.Response;
            if (!path.StartsWith(root + Path.DirectorySeparatorChar))
            {
                response.StatusCode = 403;
            }
            else if (context.Request.HttpMethod == "PUT")
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var file = File.Create(path)) context.Request.InputStream.CopyTo(file);
                using (var md5 = MD5.Create())
                using (var file = File.OpenRead(path))
                    response.AddHeader("ETag", "\"" + BitConverter.ToString(md5.ComputeHash(file)).Replace("-", "") + "\"");
            }
            else if (context.Request.HttpMethod == "GET" && File.Exists(path))
            {
                using (var file = File.OpenRead(path))
                {
                    response.ContentLength64 = file.Length;
                    file.CopyTo(response.OutputStream);
                }
            }
            else
            {
                response.StatusCode = 404;
            }
        }
    }
}
