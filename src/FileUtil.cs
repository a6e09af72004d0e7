/*
 * Keeps a plain-text local log under Application.temporaryCachePath/localLog/, with one file per
 * day named by its yyyy-MM-dd date and no extension. file_write_contents appends entries to that
 * file, and the read, list, count and delete helpers work on the same folder. MLogger writes
 * entries through it, and later reads every listed file and deletes them all. I/O failures are
 * swallowed: the readers and GetFiles report them as null or as the given default instead of
 * throwing.
 */
using System;
using System.IO;
using UnityEngine;

namespace Galletor.Framework.Log
{
    public class FileUtil
    {
        /// <summary>
        /// Ends with a slash so a file name can be appended directly; every path here is the cache
        /// path, then "/", then this folder.
        /// </summary>
        private static string LogFolder
        {
            get { return "localLog/"; }
        }

        public static string TempDictionary
        {
            get { return Application.temporaryCachePath; }
        }

        /// <summary>
        /// Null or empty data writes nothing. Each call opens the day file in append mode and
        /// writes a header of the date, the HH:mm:ss time and MLogger.UID, then the data, then a
        /// blank line. The file is closed when the using scope ends.
        /// </summary>
        public static void file_write_contents(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            try
            {
                // A '/' in the date name would have its prefix created as a subfolder; otherwise
                // only the log folder itself is ensured before writing.
                int index = date.LastIndexOf("/");
                if (index >= 0)
                {
                    string subFolder = date.Substring(0, index + 1);
                    if (!System.IO.Directory.Exists(TempDictionary + "/" + LogFolder + subFolder))
                    {
                        System.IO.Directory.CreateDirectory(TempDictionary + "/" + LogFolder + subFolder);
                    }

                }
                else
                {

                    if (!System.IO.Directory.Exists(TempDictionary + "/" + LogFolder))
                    {

                        System.IO.Directory.CreateDirectory(TempDictionary + "/" + LogFolder);
                    }

                }
                string fileName = TempDictionary + "/" + LogFolder + date;
                using StreamWriter sw = new StreamWriter(fileName, true);
                sw.WriteLine(date + " " + DateTime.Now.ToString("HH:mm:ss") + " " + MLogger.UID);
                sw.WriteLine(data);
                sw.WriteLine();
            }
            catch (Exception exc)
            {
            }

        }

        /// <summary>
        /// fileName is relative to the log folder, so pass a bare name rather than a path from
        /// GetFiles.
        /// </summary>
        public static bool check_file_exsit(string fileName)
        {
            string path = TempDictionary + "/" + LogFolder + fileName;
            return System.IO.File.Exists(path);
        }
        /// <summary>
        /// Unlike the other readers, this uses fileName as given, so it accepts the full paths
        /// GetFiles returns. A null or empty name, or any failure to read, yields defaultstr.
        /// </summary>
        public static string file_get_contents(string fileName, string defaultstr = null)
        {
            string result = defaultstr;
            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    using System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open);
                    using System.IO.StreamReader sr = new System.IO.StreamReader(fs);
                    result = sr.ReadToEnd();

                }
                catch (Exception exc)
                {
                    result = defaultstr;
                }
            }
            return result;
        }
        /// <summary>
        /// fileName is relative to the log folder; an empty name or any read failure returns null.
        /// </summary>
        public static byte[] file_get_contents_byte(string fileName)
        {
            byte[] data = null;
            if (!string.IsNullOrEmpty(fileName))
            {

                try
                {
                    string path = TempDictionary + "/" + LogFolder + fileName;
                    data = System.IO.File.ReadAllBytes(path);
                }
                catch (System.Exception exc)
                {

                }
            }
            return data;
        }

        public static void DeleteAllFiles()
        {
            string[] files = GetFiles();
            if (files == null)
            {
                return;
            }
            // One try wraps the whole loop, so the first failed delete stops the rest and leaves
            // those files in place.
            try
            {
                foreach (string file in files)
                {
                    System.IO.File.Delete(file);
                }
            }
            catch (System.Exception exc)
            {

            }
        }

        /// <summary>
        /// Returns null, not an empty array, when the folder is missing or listing fails; the
        /// returned paths include the folder prefix.
        /// </summary>
        public static string[] GetFiles()
        {
            string path = TempDictionary + "/" + LogFolder;
            if (!System.IO.Directory.Exists(path))
            {

                return null;
            }
            try
            {

                return System.IO.Directory.GetFiles(path);
            }
            catch (System.Exception exc)
            {
                return null;
            }

        }
        public static int GetFileNumInDic()
        {
            string[] files = GetFiles();
            if (files != null)
            {
                return files.Length;
            }
            return 0;
        }
        public static string GetPath()
        {
            return TempDictionary + "/" + LogFolder;
        }
    }
}
