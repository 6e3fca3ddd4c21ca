/*
 * Checks a remote update service for newer device firmware and client builds, then downloads them.
 * getNewUpdateInfo fetches the JSON manifest from the UpdateServiceUrl app setting.
 * checkFirmWareIsNewOrOld compares that manifest with the connected device's reported firmware and
 * with this assembly's version, and records the outcome in static Program fields: new versions,
 * download URLs, isFirmWareUpdate and isClientUpdate. downLoadNewFirmWareFile and UpdateClient
 * read those fields later, so checkFirmWareIsNewOrOld must run before them. Both downloads write
 * into an Update folder under the current directory, and UpdateClient also unpacks the package,
 * starts its installer and ends this process.
 */
using Beetle.SDK;
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace ZalnoRo
{
    /// <summary>
    /// Holds no instance state; every member is static and shares its results with other code
    /// through the static Program fields.
    /// </summary>
    class UpdateHelper
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Returns the inner "result" object of the manifest, or null if anything fails (request,
        /// read, JSON parse, or a missing "result" key); callers treat null as "no update
        /// information".
        /// </summary>
        public static JObject getNewUpdateInfo()
        {
            try
            {
                // If the setting is absent, WebRequest.Create throws and the method returns null
                // through the catch below.
                string serviceUrl = ConfigurationManager.AppSettings["UpdateServiceUrl"];
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serviceUrl);
                request.ContentType = "text/html;chartset=UTF-8";
                request.Method = "GET";
                using HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using Stream myResponseStream = response.GetResponseStream();
                using StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
                string retString = myStreamReader.ReadToEnd();
                myStreamReader.Close();
                myResponseStream.Close();
                JObject jObject = JObject.Parse(retString);
                // ToString followed by a second Parse works whether "result" is a nested JSON
                // object or a string that itself holds JSON, because a string token's ToString
                // yields its raw text.
                string result = jObject["result"].ToString();
                JObject resultObject = JObject.Parse(result);
                return resultObject;
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the stack trace.
                logger.Error("获取最新版本失败 " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Fills the Program update fields from the manifest and the device; it only ever sets the
        /// update flags to true and never clears them, so a flag set on an earlier call stays set.
        /// </summary>
        public static void checkFirmWareIsNewOrOld()
        {
           
            string firmware785version = null;
            string firmware785VerUrl = null;
            string firmwareVersion = null;
            string firmwareVerUrl = null;
            string firmwareTelecomVer = null;
            string firmwareTelecomUrl = null;
            string firmwareMoveVer = null;
            string firmwareMoveUrl = null;
            string firmwareUnicomVer = null;
            string firmwareUnicomUrl = null;
            string clientVersion = null;
            string clientVerUrl = null;


            // When the manifest cannot be fetched, every manifest value stays null, and the
            // IsNullOrEmpty checks below then keep both update flags unset.
            JObject newUpdateObject = getNewUpdateInfo();
            if (newUpdateObject != null)
            {
                firmware785version = newUpdateObject["firmware785version"].ToString();
                firmware785VerUrl = newUpdateObject["firmware785VerUrl"].ToString();
                firmwareVersion = newUpdateObject["firmwareVersion"].ToString();
                firmwareVerUrl = newUpdateObject["firmwareVerUrl"].ToString();
                firmwareTelecomVer = newUpdateObject["firmwareTelecomVer"].ToString();
                firmwareTelecomUrl = newUpdateObject["firmwareTelecomUrl"].ToString();
                firmwareMoveVer = newUpdateObject["firmwareMoveVer"].ToString();
                firmwareMoveUrl = newUpdateObject["firmwareMoveUrl"].ToString();
                firmwareUnicomVer = newUpdateObject["firmwareUnicomVer"].ToString();
                firmwareUnicomUrl = newUpdateObject["firmwareUnicomUrl"].ToString();
                clientVersion = newUpdateObject["clientVersion"].ToString();
                clientVerUrl = newUpdateObject["clientVerUrl"].ToString();
            }

            string oldDevVersion = "";

            string oldclientVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            int index = oldclientVersion.LastIndexOf(".");

            string currentClientVersion = oldclientVersion.Substring(0, index);
            // Stored even when no device is present, so the UI can show the running client version
            // in any case.
            Program.oldClientVersion = currentClientVersion;




            // The client-version comparison sits inside this branch too, so a client update is
            // only detected while a device name is set.
            if (!string.IsNullOrWhiteSpace(Program.deviceName))
            {

                IntPtr info = IntPtr.Zero;
  
                // The SDK fills info with a pointer to a native ProductInfo structure; only a true
                // return means the pointer can be read.
                bool isSuccess =  SmartPhoneBoxSDK.GetProductInfos_Multi(Program.deviceName, ref info);
                if (isSuccess)
                {
                    // Copies the native structure into a managed ProductInfo so its version and
                    // model strings can be used.
                    ProductInfo productInfo = (ProductInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(info, typeof(ProductInfo));
                    oldDevVersion = productInfo.sw_version;
                    Program.oldFirmWareVersion = oldDevVersion;
                    Program.model = productInfo.model_name;

                    // Each model name selects its own pair of manifest keys; a model not listed
                    // here leaves the firmware flag untouched.
                    switch (productInfo.model_name)
                    {
                        case "EV785":
                            // Plain string inequality decides the update, so any difference
                            // counts, not only a higher version; e.g. device "2.1" and manifest
                            // "2.0" still set the flag. An empty device version or empty manifest
                            // value means no update.
                            if (!string.IsNullOrEmpty(oldDevVersion) && !oldDevVersion.Equals(firmware785version) && !string.IsNullOrEmpty(firmware785version))
                            {
                                Program.newFirmWareVersion = firmware785version;
                                Program.newFirmWareDownloadURL = firmware785VerUrl;
                                Program.isFirmWareUpdate = true;
                            }
                            break;
                        case "EV780":
                            if (!string.IsNullOrEmpty(oldDevVersion) && !oldDevVersion.Equals(firmwareVersion) && !string.IsNullOrEmpty(firmwareVersion))
                            {
                                Program.newFirmWareVersion = firmwareVersion;
                                Program.newFirmWareDownloadURL = firmwareVerUrl;
                                Program.isFirmWareUpdate = true;
                            }
                            break;
                        case "EV720":
                            if (!string.IsNullOrEmpty(oldDevVersion) && !oldDevVersion.Equals(firmwareTelecomVer) && !string.IsNullOrEmpty(firmwareTelecomVer))
                            {
                                Program.newFirmWareVersion = firmwareTelecomVer;
                                Program.newFirmWareDownloadURL = firmwareTelecomUrl;
                                Program.isFirmWareUpdate = true;
                            }
                            break;
                        case "EV710":
                            if (!string.IsNullOrEmpty(oldDevVersion) && !oldDevVersion.Equals(firmwareMoveVer) && !string.IsNullOrEmpty(firmwareMoveVer))
                            {
                                Program.newFirmWareVersion = firmwareMoveVer;
                                Program.newFirmWareDownloadURL = firmwareMoveUrl;
                                Program.isFirmWareUpdate = true;
                            }
                            break;
                        case "EV760":
                            if (!string.IsNullOrEmpty(oldDevVersion) && !oldDevVersion.Equals(firmwareUnicomVer) && !string.IsNullOrEmpty(firmwareUnicomVer))
                            {
                                Program.newFirmWareVersion = firmwareUnicomVer;
                                Program.newFirmWareDownloadURL = firmwareUnicomUrl;
                                Program.isFirmWareUpdate = true;
                            }
                            break;
                    }

                }
                else
                {
                    logger.Error("checkFirmWareIsNewOrOld GetProductInfo fail");
                }

                // Same rule as firmware: e.g. "1.2.3" against a manifest "1.2.4" flags a client
                // update, while an empty or missing manifest value does not.
                if (!string.IsNullOrEmpty(currentClientVersion) && !currentClientVersion.Equals(clientVersion) && !string.IsNullOrEmpty(clientVersion))
                {
                    Program.newClientVersion = clientVersion;
                    Program.newClientVerUrl = clientVerUrl;
                    Program.isClientUpdate = true;
                }

            }
            else
            {
                logger.Error("checkFirmWareIsNewOrOld Program.deviceIndex fail");
            }

        }




        /// <summary>
        /// Downloads the firmware chosen by checkFirmWareIsNewOrOld; returns true only after the
        /// whole body is written, and false when no URL was set or any step throws.
        /// </summary>
        public static bool downLoadNewFirmWareFile()
        {
            try
            {
                if (!string.IsNullOrEmpty(Program.newFirmWareDownloadURL))
                {
                    // CreateDirectory does nothing if the folder already exists, so repeated
                    // downloads reuse it.
                    string fileFolderName = Path.Combine(Environment.CurrentDirectory, "Update");
                    Directory.CreateDirectory(fileFolderName);
                    // The file is named after the new version, e.g. "2.0.bin"; FileMode.Create
                    // below overwrites an earlier file of the same name.
                    string fileName = Path.Combine(fileFolderName, Program.newFirmWareVersion + ".bin");
                    try
                    {

                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Program.newFirmWareDownloadURL);
                        request.Method = "GET";
                        using HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        using Stream myResponseStream = response.GetResponseStream();
                        using Stream myStreamSave = new FileStream(fileName, FileMode.Create);
                        //利用IO流 复制代码
                        byte[] buffer = new byte[1024];
                        //循环读取并写入到文件
                        int len = myResponseStream.Read(buffer, 0, buffer.Length);
                        // Read returns 0 only at the end of the response stream, so the loop
                        // copies the body in 1024-byte chunks until then, writing just the len
                        // bytes actually read.
                        while (len > 0)
                        {
                            myStreamSave.Write(buffer, 0, len);
                            len = myResponseStream.Read(buffer, 0, buffer.Length);
                        }

                        myStreamSave.Close();
                        myResponseStream.Close();
                        // The file is complete at this point; a failure inside the copy loop
                        // instead leaves a partial file and returns false.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        logger.Error("downLoadNewFirmWareFile()  http fail " + ex.Message);
                        return false;
                    }

                }

                // Reached only when newFirmWareDownloadURL is null or empty.
                return false;

              
            }
            catch (Exception ex)
            {
                logger.Error("downLoadNewFirmWareFile " + ex.Message);
                return false;
            }


        }


        /// <summary>
        /// Downloads the client package, unpacks it and launches its installer; on success the
        /// process exits and this method never returns, while failures are only logged.
        /// </summary>
        public static void UpdateClient()
        {
            try
            {
                if (!string.IsNullOrEmpty(Program.newClientVerUrl))
                {
                    // The package name is the text between the last "/" and the last "." of the
                    // URL; for a URL ending in "/Client_1.2.3.zip" it is "Client_1.2.3".
                    int beginIndex = Program.newClientVerUrl.LastIndexOf("/");

                    int endIndex = Program.newClientVerUrl.LastIndexOf(".");

                    // If the URL has no "." after its last "/", the length is negative, Substring
                    // throws, and the outer catch logs the error.
                    string UnZipDirectoryName = Program.newClientVerUrl.Substring(beginIndex + 1, endIndex - (beginIndex + 1));

                    string fileFolderName = Path.Combine(Environment.CurrentDirectory, "Update");
                    Directory.CreateDirectory(fileFolderName);
                    string fileName = Path.Combine(fileFolderName, UnZipDirectoryName + ".zip");
                    try
                    {

                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Program.newClientVerUrl);
                        request.Method = "GET";
                        using HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        using Stream myResponseStream = response.GetResponseStream();
                        using Stream myStreamSave = new FileStream(fileName, FileMode.Create);
                        //利用IO流 复制代码
                        byte[] buffer = new byte[1024];
                        //循环读取并写入到文件
                        int len = myResponseStream.Read(buffer, 0, buffer.Length);
                        while (len > 0)
                        {
                            myStreamSave.Write(buffer, 0, len);
                            len = myResponseStream.Read(buffer, 0, buffer.Length);
                        }
                        myStreamSave.Close();
                        myStreamSave.Dispose();

                        myResponseStream.Close();
                        myResponseStream.Dispose();

                        if (File.Exists(fileName))
                        {
                            // The archive must contain a top-level folder with the same name as
                            // the package, because only that folder is checked for below.
                            ZipHelper.DeCompressionZip(fileName, fileFolderName);

                            string UnZipDirectory = Path.Combine(fileFolderName, UnZipDirectoryName);

                            if (Directory.Exists(UnZipDirectory))
                            {

                                // setup.exe is expected directly inside the unpacked folder.
                                System.Diagnostics.Process.Start(UnZipDirectory + "\\setup.exe");
                                // Ends this process at once, so callers such as UpdateInfo's
                                // firmware branch never run after a successful launch.
                                Environment.Exit(0);

                            } else
                            {
                                logger.Error("updateClientFile UnZipDirectory not exist");
                            }
                           
                        }
                        else
                        {
                            logger.Error("updateClientFile not exist");
                        }



                    }
                    catch (Exception ex)
                    {
                        logger.Error("downLoadNewFirmWareFile()  http fail " + ex.Message);
                        
                    }

                }
                else
                {
                    logger.Error("newClientVerUrl IsNullOrEmpty");
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one logs the whole exception rather than only
                // its message.
                logger.ErrorException("UpdateClient error ", ex);
            }
        }
    }
}
