// Stand-in for the NetModule library's conversion helper: bytes to hex text and hex text to ASCII.
using System;
using System.Text;

namespace NetModule.Operation.Common
{
    public class FunctionHelper
    {
        private static readonly FunctionHelper ins = new FunctionHelper();

        public static FunctionHelper GetIns()
        {
            return ins;
        }

        /// <summary>
        /// The first length bytes as upper-case hex, two digits a byte, e.g. "41420D".
        /// </summary>
        public string byteToHexString(byte[] data, int length)
        {
            StringBuilder hex = new StringBuilder(length * 2);
            for (int i = 0; i < length; i++)
            {
                hex.Append(data[i].ToString("X2"));
            }
            return hex.ToString();
        }

        /// <summary>
        /// Hex text (two digits a byte) back to the ASCII text it encodes.
        /// </summary>
        public string ConvertASCIIToString(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return Encoding.ASCII.GetString(bytes);
        }
    }
}
