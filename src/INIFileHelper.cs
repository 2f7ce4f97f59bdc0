using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TestC2b
{
    /// <summary>
    ///     INI操作类
    /// </summary>
    public sealed class INIFileHelper
    {
        private string m_FileName; //INI文件名

        /// <summary>
        ///     单实例
        /// </summary>
        public static readonly INIFileHelper Instance = new INIFileHelper();

        ///<summary>
        ///     INI文件名
        ///     </summary>
        ///     <value>文件路径</value>
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        #region API函数声明

        [DllImport("kernel32")] //返回0表示失败，非0为成功
        private static extern int GetPrivateProfileInt(
            string lpAppName, //段落名 
            string lpKeyName, //键名 
            int nDefault, //缺省值 
            string lpFileName); //INI文件名 

        [DllImport("kernel32")] //返回取得字符串缓冲区的长度 
        private static extern int GetPrivateProfileString(string lpAppName, //段落名 
                                                          string lpKeyName, //键名 
                                                          string lpDefault, //默认值 
                                                          StringBuilder lpReturnedString, //返回值的字符串缓冲区 
                                                          int nSize, //返回值的字符串缓冲区的长度 
                                                          string lpFileName); //INI文件名 

        [DllImport("kernel32")] //返回0表示失败，非0为成功
        private static extern int WritePrivateProfileString(
            string lpAppName, //欲写入键值的段落名
            string lpKeyName, //欲写入的键
            string lpString, //欲写入的键值
            string lpFileName); //INI文件名 

        #endregion

        /// <summary>
        /// The private constructors leave FileName null until a caller sets it on Instance; every
        /// API call passes that value through as-is.
        /// </summary>
        private INIFileHelper()
        {
        }

        private INIFileHelper(string aFileName)
        {
            FileName = aFileName;
        }

        #region INI操作函数

        /// <summary>
        ///     读整数
        /// </summary>
        /// <param name="section">段落名</param>
        /// <param name="name">键名</param>
        /// <param name="def">缺省值</param>
        /// <returns>键值</returns>
        public int ReadInt(string section, string name, int def)
        {
            // GetPrivateProfileInt returns def when the key is absent; when the value is not a
            // number, it reads only its leading digits.
            return GetPrivateProfileInt(section, name, def, FileName);
        }

        /// <summary>
        ///     读字符串
        /// </summary>
        /// <param name="section">段落名</param>
        /// <param name="name">键名</param>
        /// <param name="def">缺省值</param>
        /// <returns>键值字符串</returns>
        public string ReadString(string section, string name, string def)
        {
            // Values longer than 1023 characters are cut off, because GetPrivateProfileString
            // keeps one slot of the 1024 for the terminating null.
            var sb = new StringBuilder(1024);
            GetPrivateProfileString(section, name, def, sb, 1024, FileName);
            return sb.ToString();
        }

        /// <summary>
        ///     写整数
        /// </summary>
        /// <param name="section">段落名</param>
        /// <param name="name">键名</param>
        /// <param name="Ival">欲写入的键值</param>
        public void WriteInt(string section, string name, int Ival)
        {
            WritePrivateProfileString(section, name, Convert.ToString(Ival), FileName);
        }

        /// <summary>
        ///     写字符串
        /// </summary>
        /// <param name="section">段落名</param>
        /// <param name="name">键名</param>
        /// <param name="strVal">欲写入的键值</param>
        public void WriteString(string section, string name, string strVal)
        {
            WritePrivateProfileString(section, name, strVal, FileName);
        }

        /// <summary>
        ///     删除段落
        /// </summary>
        /// <param name="section">段落名</param>
        public void DeleteSection(string section)
        {
            // Passing a null key tells WritePrivateProfileString to remove the whole section with
            // all its keys.
            WritePrivateProfileString(section, null, null, FileName);
        }

        /// <summary>
        ///     删除段落
        /// </summary>
        public void DeleteAllSection()
        {
            // With a null section GetPrivateProfileString gives the section names, but the builder
            // ends at the first '\0': read the first name and delete it until none is left.
            var sb = new StringBuilder(1024);
            while (GetPrivateProfileString(null, null, "", sb, 1024, FileName) > 0)
            {
                WritePrivateProfileString(sb.ToString(), null, null, FileName);
            }
        }

        /// <summary>
        ///     读字符串
        /// </summary>
        /// <param name="section">段落名</param>
        /// <param name="name">键名</param>
        /// <returns></returns>
        public string IniReadValue(string section, string name)
        {
            var temp = new StringBuilder(255);
            // The buffer holds 255 characters, so values of 255 or more are truncated to 254; the
            // returned length is not used.
            GetPrivateProfileString(section, name, "", temp, 255, FileName);
            return temp.ToString();
        }

        /// <summary>
        ///     写字符串
        /// </summary>
        /// <param name="section">段落名</param>
        /// <param name="name">键名</param>
        /// <param name="value">欲写入的键值</param>
        public void IniWriteValue(string section, string name, string value)
        {
            WritePrivateProfileString(section, name, value, FileName);
        }

        /// <summary>
        ///     读取浮点型值
        /// </summary>
        /// <param name="section"></param>
        /// <param name="name"></param>
        /// <param name="def"></param>
        /// <returns></returns>
        public double ReadDouble(string section, string name, double def)
        {
            string read = ReadString(section, name, def.ToString());
            // Parsing and writing both use the current culture, so a file written under a
            // comma-decimal culture misreads under a dot-decimal one.
            return double.TryParse(read, out var parsed) ? parsed : def;
        }

        /// <summary>
        ///     写浮点型数据
        /// </summary>
        /// <param name="section"></param>
        /// <param name="name"></param>
        /// <param name="val"></param>
        public void WriteDouble(string section, string name, double val)
        {
            WriteString(section, name, val.ToString());
        }

        #endregion
    }
}
