//Stand-in for the device's own application (the vendor program that performs the test for a patient),
//which these machines lack: it takes the patient ID and an optional duration in seconds, and exits 0.
if (args.Length == 0)
{
    Console.Error.WriteLine("No patient ID given");
    return 1;
}
Console.WriteLine("Testing patient " + args[0]);
Thread.Sleep((args.Length > 1 ? int.Parse(args[1]) : 3) * 1000);
return 0;
