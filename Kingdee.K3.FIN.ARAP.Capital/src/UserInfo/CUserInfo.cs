/*
 * Holds per-user state for the current login: the user ID copied from CurrLoginInfo, a freshly
 * created item-rights object exposed read-only, and an optional display font. The constructor
 * tries to restore that font from a binary-serialized file, with FontOnlyBinder limiting which
 * types may be deserialized. Any failure is caught and leaves CurrentFont null.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.UserInfo
{
    public class CUserInfo
    {
        public int UserID;
        private CItemRight mItemRight;
        public System.Drawing.Font CurrentFont=null;
        public CUserInfo()
        {            
            mItemRight = new CItemRight();    
            UserID=Kingdee.K3.COMMON.Utils.CurrLoginInfo.UserID;
            string SaveFileName = "";
            Object o=null; 
            try
            {
                if (System.IO.File.Exists(SaveFileName))
                {
                    System.IO.Stream fs = File.Open(SaveFileName, FileMode.Open);
                    BinaryFormatter formatter = new BinaryFormatter();
                    // Restricts deserialization so the stream can only produce Font and the two
                    // enum types it carries. Any other type name makes the binder throw, and the
                    // empty catch then leaves CurrentFont null.
                    formatter.Binder = new FontOnlyBinder();
                    o = formatter.Deserialize(fs);
                    fs.Close();
                    CurrentFont = (System.Drawing.Font)o;
                }
            }
            catch
            {
            }
        }
        public CItemRight ItemRight { get { return mItemRight; } }

        /// <summary>
        /// Matches on the full type name alone and ignores assemblyName.
        /// </summary>
        private sealed class FontOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(System.Drawing.Font).FullName) return typeof(System.Drawing.Font);
                if (typeName == typeof(System.Drawing.FontStyle).FullName) return typeof(System.Drawing.FontStyle);
                if (typeName == typeof(System.Drawing.GraphicsUnit).FullName) return typeof(System.Drawing.GraphicsUnit);
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }
    }  
}
