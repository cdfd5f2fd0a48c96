using System;

namespace VALVITIX.CADriver.Check {
    class Program {
        static void Main (string[] args) {
            var r = 0;
            try {
                // A missing or malformed class ID throws here, which the catch turns into exit
                // code -1.
                var clsid = new Guid (args[0]);
                var tp = Type.GetTypeFromCLSID (clsid);
                if (tp == null)
                    r = -1;
                else {
                    // A creation failure also throws and exits -1.
                    var o = Activator.CreateInstance (tp);
                    r = o == null ? -1 : 0;
                }
            } catch (Exception e) {
                r = -1;
            }
            Environment.Exit (r);
        }

    }
}
