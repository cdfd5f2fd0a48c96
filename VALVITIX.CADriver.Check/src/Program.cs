/*
 * Checks that the COM class named by the CLSID in the first argument is registered and can be
 * created, exiting with 0 on success and -1 otherwise.
 */
using System;

namespace VALVITIX.CADriver.Check {
    class Program {
        static void Main (string[] args) {
            var exitCode = 0;
            try {
                var clsid = new Guid (args[0]);
                var type = Type.GetTypeFromCLSID (clsid);
                if (type == null)
                    exitCode = -1;
                else {
                    var instance = Activator.CreateInstance (type);
                    exitCode = instance == null ? -1 : 0;
                }
            } catch (Exception e) {
                // A missing argument or text that is not a valid GUID also ends here.
                exitCode = -1;
            }
            Environment.Exit (exitCode);
        }

    }
}
