using System;
using DllExport.ActivationService;

namespace Example
{
    /// <summary>
    /// Checks the licence numbers given on the command line with the activation service named in
    /// App.config and prints its answer.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            License[] licences = Array.ConvertAll(args, number => new License { Number = int.Parse(number) });
            ActivationResult result = new ActivationService().CheckActivationV2(licences, new ApplicationInfo { ShortName = "Example" });
            Console.WriteLine("Action: " + result.Action);
            Console.WriteLine("Message: " + result.Message);
        }
    }
}
