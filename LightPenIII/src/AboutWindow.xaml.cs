/*
 * Shows the about window, whose checkbox writes one line to a hidden Config.ini in the
 * application's base directory. When the box is checked, the line is the C: volume serial number;
 * when it is cleared, the line is the marker "@@@". MachineCode reads hardware identifiers through
 * WMI queries: processor descriptions and count, network adapter descriptions with their MAC
 * addresses, and a logical disk's volume serial number. Of these, only GetVolumeSerial is called
 * in this file. A close button and a link button complete the window.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Management;

using System.Windows.Interop;

namespace LightPenIII
{
    /// <summary>
    /// AboutWindow.xaml 的互動邏輯
    /// </summary>
    public partial class AboutWindow : Window
    {
        MachineCode m = new MachineCode();
        public AboutWindow()
        {
            InitializeComponent();
        }

        private void btn_Close_Clicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Both branches follow the same order: delete any old file, write one UTF-16 line
        /// (Encoding.Unicode), close the writer, read the file back, then mark it Hidden. Any
        /// exception from WMI or file access is caught, so the click then has no further effect.
        /// </summary>
        private void CB_AntiCopy_Click(object sender, RoutedEventArgs e)
        {
            if (CB_AntiCopy.IsChecked == true)
            {
                try
                {
                    // The file is deleted rather than overwritten because it was left Hidden. On
                    // Windows, opening an existing hidden file in create mode without that
                    // attribute fails with an access error, while deleting it still works.
                    if (File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini") == true)
                    {
                        File.Delete(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini");
                    }

                    TextWriter twriter = new StreamWriter(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini", false, Encoding.Unicode);

                    // The serial comes from WMI as a string, so ToString leaves it as it is; the
                    // query is made again for the debug line.
                    twriter.WriteLine(MachineCode.GetVolumeSerial("C").ToString());
                    twriter.Close();
                    Debug.WriteLine("寫入驗證：" + MachineCode.GetVolumeSerial("C").ToString());

                    FileStream fileStream = File.OpenRead(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini");
                    BinaryReader read = new BinaryReader(fileStream);
                    byte[] bytes = new byte[fileStream.Length];
                    read.Read(bytes, 0, bytes.Length);
                    read.Close();
                    // Hidden is set only after both the writer and the reader are closed, so
                    // nothing still holds the file open.
                    File.SetAttributes(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini", FileAttributes.Hidden);
                }
                catch (Exception EX)
                { }
            }
            else
            {
                try
                {
                    // Deleting first is needed here for the same reason as in the checked branch:
                    // the file written earlier is Hidden.
                    if (File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini") == true)
                    {
                        File.Delete(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini");
                    }

                        TextWriter twriter = new StreamWriter(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini", false, Encoding.Unicode);

                        // The fixed marker takes the place of the serial, so the file exists in
                        // both states of the checkbox.
                        twriter.WriteLine("@@@");
                        twriter.Close();
                        Debug.WriteLine("清除驗證：@@@");

                        FileStream fileStream = File.OpenRead(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini");
                        BinaryReader read = new BinaryReader(fileStream);
                        byte[] bytes = new byte[fileStream.Length];
                        read.Read(bytes, 0, bytes.Length);
                        read.Close();
                        File.SetAttributes(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini", FileAttributes.Hidden);
                }
                catch (Exception EX){ }
            }
        }

        private void btn_Goto_WebSite_Clicked(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://lightpen-site.example/p/everyday.html");
        }
    }

    //抓 CPU 與 MAC 碼
    class MachineCode
    {
        /// <summary>
        /// Each processor instance adds its FamilyDescription, Caption and DeviceID, each followed
        /// by "/", and the logical processor count is appended once at the end. For example, one
        /// processor with 8 logical cores gives "family/caption/CPU0/8/".
        /// </summary>
        public static String GetMachineCpus()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from win32_Processor");
            string no = string.Empty;

            foreach (ManagementObject share in searcher.Get())
            {
                no = no + share.GetPropertyValue("FamilyDescription").ToString().Trim() + "/"; //處理器描述
                no = no + share.GetPropertyValue("Caption").ToString().Trim() + "/"; //處理器資訊
                no = no + share.GetPropertyValue("DeviceID").ToString().Trim() + "/"; //CPU 編號（CPU3）
            }

            no = no + Environment.ProcessorCount.ToString().Trim() + "/";


            return no;
        }

     /// <summary>
     /// Adapter configurations with no MacAddress value are skipped. Each remaining one adds its
     /// Description and MAC, each followed by "/", in the order WMI returns them; with none, the
     /// result is empty.
     /// </summary>
     public static String GetMachineMac()
        {


                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from win32_networkadapterconfiguration");
                string no = string.Empty;                 

                foreach (ManagementObject share in searcher.Get())
                {
                    if (share.GetPropertyValue("MacAddress") != null)
                    {
                        no = no + share.GetPropertyValue("Description").ToString().Trim() + "/"; //描述
                        no = no + share.GetPropertyValue("MacAddress").ToString().Trim() + "/"; //mac地址                        
                    }
                }
                                              

                return no;
        }



     //取得硬碟磁冊代碼
     //typeLetter = "C"
     public static string GetVolumeSerial(string typeLetter)
     {            
         // Builds an object path such as win32_logicaldisk.deviceid="C:" from the drive letter
         // alone, without a colon. Get() loads the instance and throws if no such disk exists.
         ManagementObject disk = 
             new ManagementObject("win32_logicaldisk.deviceid=\"" + typeLetter + ":\"");             
         disk.Get();
         return disk.GetPropertyValue("VolumeSerialNumber").ToString();
     }

    }



}
