using System;
using System.IO;
using System.Collections.Generic;
using System.Management;
using System.Windows;

namespace GalbeLor.BL
{

    public static class DiskDriveManager
    {
        /// <summary>
        /// Follows USB disk drives to their partitions and then to their logical disks, returning
        /// captions such as "E:". On any WMI error it logs the error, shows a message box and
        /// returns null.
        /// </summary>
        public static String[] GetLogicalUsbDisks()
        {
            try
            {
                ManagementObjectSearcher usbDiskSearcher = new ManagementObjectSearcher("SELECT Caption, DeviceID FROM Win32_DiskDrive WHERE InterfaceType='USB'");


                ManagementObjectCollection collection = usbDiskSearcher.Get();
                List<String> diskTable = new List<String>();
                foreach (ManagementObject drive in collection)
                {
                    ManagementObjectSearcher mosDisk = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + drive["DeviceID"] + "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition");
                    ManagementObjectCollection moc = mosDisk.Get();
                    foreach (ManagementObject partition in moc)
                    {
                        ManagementObjectSearcher mos = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partition["DeviceID"] + "'} WHERE AssocClass = Win32_LogicalDiskToPartition");

                        foreach (ManagementObject disk in mos.Get())
                        {
                            diskTable.Add(disk["CAPTION"].ToString());
                        };
                    }
                }
                return diskTable.ToArray();
            }
            catch (Exception exception)
            {
                DataLog.Log(exception.Message);
                DataLog.Log(exception.StackTrace);
                MessageBox.Show("error:" + exception.Message);
                return null;
            }

        }

        /// <summary>
        /// Takes a file path; for example, "E:\fw\data.s19" yields "E:". Returns false only for a
        /// USB logical disk with that letter whose format is not exactly "FAT32". A drive not in
        /// the USB list, or any drive when the list cannot be read, returns true.
        /// </summary>
        public static bool IsDiskDriveFat32(String filePath)
        {
            String fullPath = Path.GetDirectoryName(filePath);
            String driveLetter = fullPath.Split(Path.VolumeSeparatorChar)[0] + ":";
            String[] disks = GetLogicalUsbDisks();

            foreach (String disk in disks ?? new String[0])
            {
                if (driveLetter == disk)
                {
                    // this is the right drive, check the drive format name
                    DriveInfo DISKDRIVE = new DriveInfo(driveLetter);
                    if (DISKDRIVE.DriveFormat != "FAT32") return false;
                }
            }
            return true;
        }

    }

}
