/*
 * Decides whether to flag the adapter check by asking WMI for every Win32_NetworkAdapter and
 * counting those whose ProductName contains Nouns.NIC. Exactly one match returns false. Any other
 * count returns true, and two or more also switch the message.
 */
using System;
using Ixledor.Help.Troubleshooter;
using System.Management;

public sealed class DeviceConflictCheck : FWDescript {

    public DeviceConflictCheck()
        : base(Program_BR.TWO_ADAPTERS, ProgramType.DEVICE, Nouns.CLEC) {

        message = Messages_BR.TSHOOT_CHECK_DRIVER_ADAPTER;
    }
    public override bool isLoaded() {
        ManagementScope scope = new ManagementScope(@"\\.\ROOT\Cimv2");
        ObjectQuery op = new ObjectQuery("Select * from Win32_NetworkAdapter");
        ManagementObjectSearcher search = new ManagementObjectSearcher(scope, op);
        ManagementObjectCollection moc = search.Get();

        int nic = 0;
        foreach (ManagementObject mo in moc) {
            Console.WriteLine(mo["ProductName"].ToString());
            // The match is a case-sensitive substring test on ProductName.
            if (mo["ProductName"].ToString().Contains(Nouns.NIC)) {
                nic++;
            }
        }

        // Zero matches keep the constructor's driver-adapter message. A count of 2 or more
        // replaces it with the two-adapters text.
        if (nic == 0)
            return true;
        else if (nic == 1)
            return false;
        else {
            message = Messages_BR.TWO_ADAPTERS;
            return true;
        }
    }
}
