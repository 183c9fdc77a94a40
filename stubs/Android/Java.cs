// Stand-in for Java.Lang.JavaSystem and Java.Util.Locale: the system properties and the default locale
// that the game portal's headers carry.
using System;
using System.Globalization;

namespace Java.Lang
{
    public static class JavaSystem
    {
        public static string GetProperty(string key)
        {
            return key == "http.agent" ? string.Format("Dalvik/2.1.0 (Linux; U; {0})", Environment.OSVersion) : null;
        }
    }
}

namespace Java.Util
{
    public class Locale
    {
        string FName;

        public static Locale Default
        {
            get { return new Locale { FName = CultureInfo.CurrentCulture.Name } ; }
        }

        /// <summary>
        /// As Android writes a locale: en_US.
        /// </summary>
        public override string ToString()
        {
            return FName.Replace('-', '_');
        }
    }
}
