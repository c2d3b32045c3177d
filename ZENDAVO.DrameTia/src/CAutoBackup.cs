/*
 * Keeps the backup folder setting in an XML file in the application's start folder. Reading
 * returns the saved value, or a fixed default path when nothing is stored, and writing saves the
 * value and then calls the main program's "RestartBackUp" through reflection.
 */
namespace ZENDAVO.DrameTia
{
    public struct TBackup_Data
    {
        public string Backup_Path;
        public static TBackup_Data Create(string myPath)
        {
            return new TBackup_Data { Backup_Path = myPath };
        }
    }

    public class CAutoBackup
    {
        public static TBackup_Data Data
        {
            get
            {
                string defaultvalue = @"D:\亚华软件备份\ALVOFEN-916";
                string path = GFun.AppStartPath() + @"\备份参数.xml";
                return (TBackup_Data)GFunVar.GToXml.GetData(path, TBackup_Data.Create(defaultvalue));
            }
            set
            {
                string path = GFun.AppStartPath() + @"\备份参数.xml";
                GFunVar.GToXml.SetData(path, value);
                GFun.ReflectionMain("RestartBackUp");
            }
        }
    }
}
