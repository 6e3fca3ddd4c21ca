/*
 * Extracts every entry of a zip archive under a target folder, recreating the archive's directory
 * tree.
 */
using System.IO;
using System.IO.Compression;

namespace ZalnoRo
{
    class ZipHelper
    {
        /// <summary>
        /// 解压 zip 文件到指定目录，已存在的文件会被覆盖
        /// </summary>
        public static void DeCompressionZip(string zipPath, string folder)
        {
            string root = Path.GetFullPath(folder);
            using (ZipArchive archive = ZipFile.OpenRead(zipPath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.GetFullPath(Path.Combine(root, entry.FullName));
                    // An empty Name marks a directory entry whose FullName ends in a slash, so
                    // only the folder is created.
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    // Parent folders are created first because ExtractToFile does not create them;
                    // passing true overwrites an existing file instead of throwing.
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }
    }
}
