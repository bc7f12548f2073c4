// Stand-in for LibUsbDotNet 2.2: its device-notification namespace, imported by LIBUSB1_Device
// under an alias and otherwise unused.
namespace LibUsbDotNet.DeviceNotify
{
}
