using SchoolProject;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace CustomUtilities
{
    public static class SaveUtility
    {
        static string prefixFile = "file://";

        /// <summary>
        /// Returns false only when GetCleanPath returns an empty string. An exception thrown by the
        /// write in CreateSave is not caught here and reaches the caller.
        /// </summary>
        public static bool SaveData<T>(string _basePath, string _itemPath, T _item)
        {
            string path = GetCleanPath<T>(_basePath, _itemPath, _item);
            if (path == string.Empty)
            {
                return false;
            }
            CreateSave(path, _item);
            return true;
        }
        /// <summary>
        /// Here _basePath is the full file path from GetCleanPath. The item becomes pretty-printed
        /// JSON with one padding character on each side, then Base64 of its UTF-8 bytes.
        /// WriteAllText replaces any earlier content of the file.
        /// </summary>
        private static void CreateSave<T>(string _basePath, T _item)
        {
            string json = "a" + JsonUtility.ToJson(_item, true) + "a";

            json = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(json));

            File.WriteAllText(_basePath, json);
        }
        /// <summary>
        /// Reads always resolve under Application.persistentDataPath. GetCleanPath writes _item
        /// into a missing file, so the first load of a new save reads back the defaults the caller
        /// passed in. The WWW completes asynchronously, and the caller polls isDone.
        /// </summary>
        public static WWW LoadData<T>(string _itemPath, T _item)
        {
            string cleanPath = GetCleanPath(Application.persistentDataPath, _itemPath, _item);
            if (cleanPath == string.Empty)
            {
                CreateSave(cleanPath, _item);
            }
            cleanPath = prefixFile + cleanPath;
            return new WWW(cleanPath);
        }

        #region CleanSaveFiles
        /// <summary>
        /// Returns true when the directory already exists or was created. Creation errors are
        /// logged and reported as false rather than thrown.
        /// </summary>
        private static bool ExistsDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }

                catch (IOException ex)
                {
                    Debug.LogError("IO Error: " + ex.Message);
                    return false;
                }
                catch (Exception ex)
                {
                    Debug.LogError("General Error: " + ex.Message);
                    return false;
                }

                if (Directory.Exists(path))
                {
                    Debug.Log(
                        $"<color=yellow>Directory created</color>");
                    return true;
                }

                Debug.Log(
                    $"<color=yellow>Directory does not exist:</color> <color=red>{path}</color>");
                return false;
            }
            return true;
        }
        private static bool ExistsPath(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds the full path one segment at a time, e.g. base P and "saves/a.data" create
        /// P/saves, then write P/saves/a.data if it is absent and return it. Returns empty for an
        /// empty relative path or for a directory that could not be created.
        /// </summary>
        private static string GetCleanPath<T>(string _basePath, string _pathToFile, T _item)
        {
            if (_pathToFile == string.Empty)
            {
                Debug.Log(
                    $"<color=yellow>No path to directory</color>");
                return string.Empty;
            }

            string[] collection = _pathToFile.Split('/');
            for (int i = 0; i < collection.Length; i++)
            {
                _basePath = Path.Combine(_basePath, collection[i]);
                // The test runs on the whole accumulated path, not just the current segment, so a
                // base path containing ".json" or ".data" makes the first segment count as the
                // file.
                if (!_basePath.Contains(".json") && !_basePath.Contains(".data"))
                {
                    if (ExistsDirectory(_basePath))
                    {
                        continue;
                    }
                    else
                        return string.Empty;
                }

                // An existing file is left as it is. A failed write is logged, and the path is
                // still returned.
                if (!File.Exists(_basePath))
                {
                    try
                    {
                        string json = "a" + JsonUtility.ToJson(_item, true) + "a";

                        json = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(json));

                        File.WriteAllText(_basePath, json);
                    }
                    #region Exception
                    catch (IOException ex)
                    {
                        Debug.LogError("IO Error: " + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError("General Error: " + ex.Message);
                    }
                    #endregion
                }
                // Segments after the file are ignored. If no segment matches, the loop ends on the
                // last directory and returns that directory's path.
                break;
            }
            return _basePath;
        }

        public static string CombinePath(string firstString, string secondString)
        {
            return Path.Combine(firstString, secondString);
        }

        private static async Task WriteToFileAsync(string filePath, string text)
        {
            byte[] encodedText = Encoding.UTF8.GetBytes(text);

            using (FileStream sourceStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None, bufferSize: 4096, useAsync: true))
            {
                await sourceStream.WriteAsync(encodedText, 0, encodedText.Length);
            }
        }
        #endregion
    }
}
