/*
 * Reads and writes named string settings in the registry, and reports the folder the program
 * started from. Both registry paths open the key for writing and create it when it is absent, so a
 * first read sets up the key and returns an empty value.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace MelnoVel
{
    /// <summary>
    /// Tool settings are stored as string values under HKLM\\SOFTWARE\\MelnoVel.
    /// </summary>
    public class ALProtocolSetting
    {
        #region 外部资源获取

        /// <summary>
        /// Application.StartupPath is the folder that holds the running executable, not the current
        /// working directory.
        /// </summary>
        static public string getRootPath()
        {
    	    return Application.StartupPath;
	    }

        #endregion

        #region 设置接口
        public static string getSettingValue(string _name)
        {
            return _readRegistry(_name);
        }
        public static void setSettingValue(string _name, string _value)
        {
            _setRegistry(_name, _value);
        }
        #endregion

        #region 注册表操作

        /// <summary>
        /// Returns an empty string when the key or the value is missing, after creating whichever
        /// one was absent. A stored value is returned through ToString.
        /// </summary>
        protected static string _readRegistry(string _name)
        {
            RegistryKey localMachine = Registry.LocalMachine;

            RegistryKey key1 = localMachine.OpenSubKey("SOFTWARE", true);

            RegistryKey key2 = key1.OpenSubKey("MelnoVel", true);

            if (key2 == null)
            {
                key1.CreateSubKey("MelnoVel").Close();
                key1.Close();
                return "";
            }

            Object val = key2.GetValue(_name);
            if (null == val)
            {
                // Writing an empty string makes the setting appear in the key, so later reads find
                // it and skip this branch.
                key2.SetValue(_name, "");
                key2.Close();
                key1.Close();
                return "";
            }

            key2.Close();
            key1.Close();
            return val.ToString();
        }

        protected static void _setRegistry(string _name, string _value)
        {
            RegistryKey localMachine = Registry.LocalMachine;

            RegistryKey key1 = localMachine.OpenSubKey("SOFTWARE", true);

            RegistryKey key2 = key1.OpenSubKey("MelnoVel", true);

            if (key2 == null)
            {
                key1.CreateSubKey("MelnoVel").Close();
                // CreateSubKey's result is closed at once, so the key is reopened for writing
                // before the value is set.
                key2 = key1.OpenSubKey("MelnoVel", true);
            }

            key2.SetValue(_name, _value);
            key2.Close();
            key1.Close();
        }

        #endregion
    };

}
