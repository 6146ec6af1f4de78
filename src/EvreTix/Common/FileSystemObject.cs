using System.IO;
using System.Web;

namespace EvreTix.Common
{
    /// <summary>
    /// 文件和文件夹 (物理路径)
    /// </summary>
    public static class FileSystemObject
    {
        /// <summary>
        /// 文件或文件夹是否存在
        /// </summary>
        public static bool IsExist(string path, FsoMethod method)
        {
            return method == FsoMethod.File ? File.Exists(path) : Directory.Exists(path);
        }

        /// <summary>
        /// 创建文件夹 (含上级)
        /// </summary>
        public static void CreateFileFolder(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// 创建文件夹 (含上级)
        /// </summary>
        public static void CreateFileFolder(string path, HttpContext context)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// 创建空文件
        /// </summary>
        public static void Create(string path, FsoMethod method)
        {
            File.Create(path).Close();
        }
    }

    /// <summary>
    /// 文件系统对象的类型
    /// </summary>
    public enum FsoMethod
    {
        /// <summary>
        /// 文件夹
        /// </summary>
        Folder,
        /// <summary>
        /// 文件
        /// </summary>
        File
    }
}
