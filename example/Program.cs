using System;
using iTextSharp.license;

/// <summary>
/// Loads a licence file, checks a product when one is named, and prints the licensee.
/// Usage: Example.exe licence-file [product-name major-version]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        try
        {
            LicenseKey.LoadLicenseFile(args[0]);
            if (args.Length > 2)
                LicenseKey.CheckLicense(new LicenseKeyProduct(args[1], Int32.Parse(args[2]), new LicenseKeyProductFeature[0]));
            Console.WriteLine("Licensee: " + String.Join(", ", LicenseKey.GetLicenseeInfo()));
            Console.WriteLine("Trial: " + LicenseKey.IsTrial());
            return 0;
        }
        catch (LicenseKeyException e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
    }
}
