/*
 * Finds the most recently created file in a directory that matches a name prefix and extension,
 * deletes a single file or a whole directory tree, and deletes every file in a directory that
 * starts with a prefix. The helpers share only the class logger, which records failures from the
 * prefix delete, so they can be called in any order.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ZalnoRo
{
    class FileHelper
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();



        /// <summary>
        /// 查找最新的文件时间
        /// </summary>
        public static FileTimeInfo GetLatestFileTimeInfo(string dir,string pre, string ext)
        {
            List<FileTimeInfo> fileTimeInfos = new List<FileTimeInfo>(); // 存储文件时间信息的列表
            DirectoryInfo directoryInfo = new DirectoryInfo(dir);
            // 遍历文件列表，获取文件创建时间
            foreach (FileInfo file in directoryInfo.GetFiles(pre+"*"))
            {
                // Extension includes the leading dot, so ext must too, such as ".log";
                // upper-casing both makes ".LOG" match.
                if(file.Extension.ToUpper()==ext.ToUpper()) {
                    fileTimeInfos.Add(new FileTimeInfo() { FileName= file.FullName, FileCreateTime= file.CreationTime });
                }
            }
            // 按照文件创建时间进行排序
            var sortedFileTimeInfos = fileTimeInfos.OrderBy(x => x.FileCreateTime);
            // Ascending sort by creation time puts the newest file last; with no match this
            // returns null.
            return sortedFileTimeInfos.LastOrDefault();
        }




        public static void DeleteFileOrDirectory(String filePath,String fileName,string filePrefix)
        {
            // Plain concatenation, so filePath needs a trailing separator, such as "C:\\logs\\" +
            // "a.txt".
            String file = filePath + fileName;
            // 删除单个文件或目录
            if (File.Exists(file) || Directory.Exists(file))
            {
                FileAttributes attr = File.GetAttributes(file);
                if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    Directory.Delete(file,true); 
                }
                else {
                    File.Delete(file);
                }
                File.Delete(file); // 删除文件

            }
        }

        public static void DeleteFileByPrefix(string filePath,string newFilePrefix)
        {
            if (!Directory.Exists(filePath)) {
                return;
            }
            DirectoryInfo directoryInfo = new DirectoryInfo(filePath); // 获取指定路径所匹配的文件列表
            // Matches only files directly in this directory whose names start with the prefix.
            FileInfo[] files = directoryInfo.GetFiles(newFilePrefix + "*");
            foreach (var item in files)
            {
                // 设置文件为非只读属性
                if (item.IsReadOnly)
                {
                    // Clearing the read-only flag first lets the delete below succeed.
                    item.Attributes = FileAttributes.Normal;
                }
                // 删除文件
                try
                {
                    item.Delete();
                }
                catch (Exception ex)
                {
                    // A failure is logged and the loop moves on to the remaining files.
                    logger.Error("DeleteFileByPrefix Delete fail " + ex.Message);
                }
                
            }
        }


    }

    // 创建一个自定义类来存储文件时间
    public class FileTimeInfo
    {
        public string FileName;
        public DateTime FileCreateTime;
    }
}
