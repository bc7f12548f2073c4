using System;
using System.Collections.Generic;

using LibUsbDotNet;
using LibUsbDotNet.Main;

using DrareNo.SETLINE2;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// A protocol adaptor for USB based on LibUsbDotNet
    /// </summary>
    public class LIBUSB1_Device : InteractiveStream
    {
        #region librarywrapper  
        public override string LastError
        {
            get { return lastError.ToString(); }
        }
        #endregion

        #region static device enumeration
        /// <summary>
        /// Perform an enumeration of all devices available on the bus.
        /// </summary>
        /// <param name="vid">the Vendor ID</param>
        /// <param name="pid">the Product ID</param>
        /// <param name="pattern">an optional regex match pattern (maches against device name)</param>
        /// <returns></returns>
        public static List<string> ListDevices(int vid, int pid, string pattern)
        {
            List<string> result = new List<string>();
            // List all libusb-win32 or WinUsb devices
            UsbRegDeviceList allDevices = UsbDevice.AllLibUsbDevices;
            foreach (UsbRegistry usbRegistry in allDevices)
            {
                // Both IDs must match; the pattern is tested only against devices that already
                // passed the ID check.
                if (usbRegistry.Vid == vid && usbRegistry.Pid == pid)
                {
                    // A null or empty pattern accepts every device with matching IDs.
                    if (!String.IsNullOrEmpty(pattern))
                        if (!Regex.IsMatch(usbRegistry.Name, pattern)) continue;
                    // The symbolic name is what Connect later compares against DeviceIdentifier,
                    // so these strings are the valid identifiers.
                    result.Add(usbRegistry.SymbolicName);
                }
            }
            return result;
        } 
        #endregion

        private string lastError = ErrorCode.None.ToString();

        private UsbDevice usbDevice = null;
        private bool connected = false;

        private UsbEndpointReader reader = null;
        private UsbEndpointWriter writer = null;

        private ReadEndpointID readEndPoint = ReadEndpointID.Ep01;
        private WriteEndpointID writeEndPoint = WriteEndpointID.Ep01;
        protected byte usbConfiguration = 1;
        protected int usbInterface = 0;

        private readonly byte[] readBuffer = new byte[1024];
        /// <summary>
        /// Constructor
        /// </summary>
        public LIBUSB1_Device() : base() {}

        #region Commands

        public override void Flush()
        {
            // Flush needs a prior successful Connect, because reader and writer stay null until
            // then.
            reader.ReadFlush();
            writer.Flush();
        }

        #endregion

        #region config
        [ConfigurationProperty()]
        /// <summary>
        /// The endpoint address to use (in decimal).
        /// Will be interpreted as hex(!) I.e. entering 2 will map to 0x02.
        /// </summary>
        public int WriteEndpoint
        {
            get { return (int)writeEndPoint; }
            set { writeEndPoint = (WriteEndpointID)value; }
        }
        [ConfigurationProperty()]
        /// <summary>
        /// The endpoint address to use (in decimal).
        /// Will be interpreted as hex(!) I.e. entering 2 will map to 0x02.
        /// </summary>
        public int ReadEndpoint
        {
            get { return (int)readEndPoint; }
            set { readEndPoint = (ReadEndpointID)value; }
        } 

        #endregion

        #region IIdentifiable


        public int PID
        {
            get
            {
                // This needs an open device; after Disconnect or Recover the handle is null.
                return usbDevice.UsbRegistryInfo.Pid;
            }

        }


        public int VID
        {
            get
            {
                return usbDevice.UsbRegistryInfo.Vid;
            }

        }


        #endregion


        #region ProtocolMaster

        public override byte[] RecvBytes()
        {
            try
            {
                int received = 0;

                // The timeout is cast to int, so it must fit in an int number of milliseconds.
                ErrorCode er = reader.Read(readBuffer, (int)base.ReadTimeout, out received);
                lastError = er.ToString();

                // A read error returns null rather than throwing; only exceptions from the reader
                // are rethrown.
                if (er != ErrorCode.None)
                {
                    StateProperty.Set(IOStateLevels.ERROR, InteractiveStreamStates.READ, LastError);
                    return null;
                }

                // Only the bytes actually received are returned, copied out of the shared
                // 1024-byte buffer. Zero bytes with no error gives an empty array, not null.
                byte[] result = new byte[received];
                Array.Copy(readBuffer, result, received);

                StateProperty.Reset(InteractiveStreamStates.READ);
                return result;


            }
            catch (System.Exception ex)
            {
                StateProperty.Set(IOStateLevels.ERROR, InteractiveStreamStates.READ, ex.Message);
                throw;
            }


           

        }


        public override bool SendBytes(byte[] array, int offset, int length)
        {
            try
            {
                // The payload is copied into a buffer of exactly `length` bytes because Write
                // takes a whole array, not an offset. For example, offset 4 and length 10 send
                // array[4..13] only. A negative length, or offset plus length past the array end,
                // throws here before anything is written.
                byte[] safeArray = new byte[length];
                Array.Copy(array, offset, safeArray, 0, length);

                int sent;

                ErrorCode er = writer.Write(safeArray, (int)base.WriteTimeout, out sent);
                lastError = er.ToString();

                StateProperty.Reset(InteractiveStreamStates.WRITE);

                // A failed write is reported only through the return value and LastError; the
                // WRITE state is reset even when the error code is not None.
                return er == ErrorCode.None;
            }
            catch (Exception ex)
            {
                lastError = ex.GetType().Name;
                StateProperty.Set(IOStateLevels.ERROR, InteractiveStreamStates.WRITE, ex.Message);
                throw;
            }
        }

        #endregion


        public override int PreferredPacketSize
        {
            // Matches the size of the read buffer, so one preferred packet fits in a single read.
            get { return 1024; }
        }



        #region RECOVERY
        public override void Recover()
        {
            if (usbDevice != null)
            {
                // Pending reads are aborted and flushed before the device is reset or closed, so
                // no read is left waiting on a handle that is going away.
                reader.Abort();
                reader.ReadFlush();
                
                // If this is a "whole" usb device (libusb-win32, linux libusb-1.0)
                // it exposes an IUsbDevice interface. If not (WinUSB) the 
                // 'wholeDevice' variable will be null indicating this is 
                // an interface of a device; it does not require or support 
                // configuration and interface selection.
                IUsbDevice wholeDevice = usbDevice as IUsbDevice;
                if (!ReferenceEquals(wholeDevice, null))
                    wholeDevice.ResetDevice();
                else
                    usbDevice.Close();

                // Clearing the handle makes Disconnect and a later Recover skip the old device, so
                // the reset or close is never repeated on it.
                usbDevice = null;
                connected = false;

            }
            // The wait happens even when no device was open, so every recovery delays the
            // reconnect by RecoveryTime.
            Thread.Sleep((int)base.RecoveryTime);

            Connect();
        }
        #endregion


        #region InteractiveStream

        /// <summary>
        /// Possible implementation
        /// </summary>
        protected override void Disconnect()
        {
            if (usbDevice != null)
            {
                if (usbDevice.IsOpen)
                {
                    // If this is a "whole" usb device (libusb-win32, linux libusb-1.0)
                    // it exposes an IUsbDevice interface. If not (WinUSB) the 
                    // 'wholeDevice' variable will be null indicating this is 
                    // an interface of a device; it does not require or support 
                    // configuration and interface selection.
                    IUsbDevice wholeDevice = usbDevice as IUsbDevice;
                    if (!ReferenceEquals(wholeDevice, null))
                    {
                        // Release the interface Connect claimed.
                        wholeDevice.ReleaseInterface(usbInterface);
                    }
                    reader.Abort();
                    reader.ReadFlush();
                    usbDevice.Close();
                }
                usbDevice = null;
            }
            connected = false;
        }



        /// <summary>
        /// Implementation
        /// </summary>
        protected override void Connect()
        {
            bool found = false;
            connected = false;
            // Find all usb devices  
            UsbRegDeviceList devList = UsbDevice.AllLibUsbDevices;

            // check any of the found devices
            foreach (UsbRegistry usbRegistry in devList)
            {
                if (usbRegistry.SymbolicName == DeviceIdentifier)
                {
                    found = true;
                    // Open reports failure through its return value, not an exception. A matching
                    // device that cannot be opened leaves the stream unconnected without throwing,
                    // and the reader and writer are not replaced.
                    connected = usbRegistry.Open(out usbDevice);

                    break;
                }
            }
            // A missing device throws here; the search stops at the first symbolic name that
            // matches exactly.
            if (!found)
                throw new DeviceNotFoundException();

            if (connected)
            {
                // Only a whole device takes a configuration and an interface; a WinUSB interface
                // skips straight to opening endpoints.
                IUsbDevice wholeDevice = usbDevice as IUsbDevice;
                if (!ReferenceEquals(wholeDevice, null))
                {
                    // This is a "whole" USB device. Before it can be used, 
                    // the desired configuration and interface must be selected.
                    wholeDevice.SetConfiguration(usbConfiguration);
                    bool claimed = wholeDevice.ClaimInterface(usbInterface);
                    // An interface held by another program or driver leaves nothing to talk
                    // through: the device is let go and the failure told now.
                    if (!claimed)
                    {
                        usbDevice.Close();
                        usbDevice = null;
                        connected = false;
                        throw new System.IO.IOException("USB interface " + usbInterface + " could not be claimed");
                    }
                }

                reader = usbDevice.OpenEndpointReader(readEndPoint);
                // The read endpoint is flushed straight after opening so data queued before the
                // connection is not returned by the first RecvBytes.
                reader.ReadFlush();
                writer = usbDevice.OpenEndpointWriter(writeEndPoint);
            }
        }




        #endregion

        #region ProtocolItem

        public override string Manufacturer
        {
            get { return "http://sourceforge.net/projects/libusbdotnet/"; }
        }

        public override string ProductDesignation
        {
            get { return "LibUsbDotNet 2.2.8.104"; }
        }

        public override System.Windows.Forms.ToolStripItem[] MenuItems
        {
            get { return null; }
        }

        #endregion

        #region ProtocolMaster
        public override bool SupportsMultipleDevices { get { return false; } }
        static bool exitCalled = false;
        static object exitLock = new object();
        
        public override void  FinalizeMaster()
        {
        	  // UsbDevice.Exit shuts the library down for the whole process, so the shared static
        	  // flag under the lock makes it run at most once across all instances.
        	  lock(exitLock)
            	if(!exitCalled)
	            {
	                UsbDevice.Exit();
	                exitCalled = true;
	            }
        }
        #endregion

    }
}
