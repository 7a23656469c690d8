/*
 * Tests the static licence API by building licence XML in memory, loading it, and checking the
 * exception messages and the state that loading leaves behind. The signature-string tests check
 * how licensee and product fields are joined. In the load tests, each licence is refused, yet some
 * still leave licensee data that later calls read. Tests share that static state, so each one
 * loads its own licence first.
 */
using System;
using System.IO;
using System.Text;
using iTextSharp.license;
using Xunit;

// LicenseKey keeps the loaded licence in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SignatureStringTests
{
    /// <summary>
    /// The expiry date appears in signature strings as yyyy-MM-dd, here 2030-01-02.
    /// </summary>
    static readonly LicenseKeyLicensee Licensee = new LicenseKeyLicensee("Jane Doe", "jane@example.com", "Example Ltd", new DateTime(2030, 1, 2), "KEY-1", "Producer");

    [Fact]
    public void LicenseeStringJoinsFieldsInOrder()
    {
        // Only the tail is checked; the fields are joined with no separator.
        Assert.EndsWith("Jane Doejane@example.comExample Ltd2030-01-02KEY-1Producer", LicenseKey.GetLicenseeSignatureString(Licensee));
    }

    [Fact]
    public void ProductStringJoinsEmailProductAndFeaturesInOrder()
    {
        LicenseKeyProductFeature[] features = { new LicenseKeyProductFeature("pdf", 2), new LicenseKeyProductFeature("xml", 1) };
        // The minor version 3 follows major 5 as "53", and each feature adds its name then its
        // value, giving "pdf2xml1".
        LicenseKeyProduct withMinor = new LicenseKeyProduct("Tool", 5, 3, "full", new DateTime(2031, 4, 5), "C#", features);
        // Without a minor version nothing follows the "5", and an empty feature array adds
        // nothing.
        LicenseKeyProduct noMinor = new LicenseKeyProduct("Tool", 5, "full", new DateTime(2031, 4, 5), "any", new LicenseKeyProductFeature[0]);
        Assert.EndsWith("jane@example.comTool53full2031-04-05C#pdf2xml1", LicenseKey.GetProductSignatureString(withMinor, Licensee));
        Assert.EndsWith("jane@example.comTool5full2031-04-05any", LicenseKey.GetProductSignatureString(noMinor, Licensee));
    }
}

public class LoadLicenseTests
{
    const string Corrupted = "License file was corrupted.";

    /// <summary>
    /// Each optional argument breaks one part of an otherwise complete licence; passing an empty
    /// email drops the element entirely.
    /// </summary>
    static string Licence(string expire = "2099-12-31", string key = "KEY-1", string signature = "AAAA", string email = "<email>jane@example.com</email>")
    {
        return "<license><licensee expire=\"" + expire + "\"><name>Jane Doe</name>" + email + "<company>Example Ltd</company>"
            + "<key>" + key + "</key><producer>Producer</producer><signature>" + signature + "</signature></licensee>"
            + "<product name=\"Tool\" major=\"5\" type=\"full\" expire=\"2099-12-31\" platform=\"any\"><signature>AAAA</signature></product></license>";
    }

    static string Load(string xml)
    {
        // Loading must throw; the message is returned while the loaded state stays in LicenseKey's
        // static fields.
        return Assert.Throws<LicenseKeyException>(() => LicenseKey.LoadLicenseFile(new MemoryStream(Encoding.UTF8.GetBytes(xml)))).Message;
    }

    [Fact]
    public void LoadFromPathIsRefusedButReadsLicensee()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, Licence());
        try
        {
            Assert.Equal(Corrupted, Assert.Throws<LicenseKeyException>(() => LicenseKey.LoadLicenseFile(path)).Message);
        }
        finally
        {
            File.Delete(path);
        }
        // The last info entry is "j" plus the base64 of the email.
        string encoded = "j" + Convert.ToBase64String(Encoding.UTF8.GetBytes("jane@example.com"));
        Assert.Equal(new[] { "Jane Doe", "jane@example.com", "Example Ltd", "KEY-1", "Producer", encoded }, LicenseKey.GetLicenseeInfo());
        Assert.False(LicenseKey.IsTrial());
    }

    [Fact]
    public void LoadFromStreamWithoutKeyIsTrial()
    {
        // An empty key marks the licence as a trial even though loading failed.
        Assert.Equal(Corrupted, Load(Licence(key: "")));
        Assert.True(LicenseKey.IsTrial());
    }

    [Fact]
    public void ExpiredLicenseeGivesNoInfoAndIsNoTrial()
    {
        Assert.Equal(Corrupted, Load(Licence(expire: "2001-01-01", key: "")));
        // Expiry is reported here, and the licence is not a trial despite its empty key.
        Assert.Equal("License expired.", Assert.Throws<LicenseKeyException>(() => LicenseKey.GetLicenseeInfo()).Message);
        Assert.False(LicenseKey.IsTrial());
    }

    [Fact]
    public void MalformedLicencesAreRefused()
    {
        Assert.Equal("Signature was corrupted.", Load(Licence(signature: "not base64!")));
        Assert.Equal("Licensee element was not found.", Load("<license><product name=\"Tool\"/></license>"));
        Assert.Equal("Licensee element does not contain email.", Load(Licence(email: "")));
        // Input that is not XML is reported as an invalid public key.
        Assert.Equal("Invalid public key.", Load("not xml"));
    }

    [Fact]
    public void CheckLicenseRefusesLicenseeBeforeProduct()
    {
        // This leaves licensee state behind so that CheckLicense reaches its licensee check.
        Load(Licence());
        Assert.Equal(Corrupted, Assert.Throws<LicenseKeyException>(() => LicenseKey.CheckLicense()).Message);
        LicenseKeyProduct product = new LicenseKeyProduct("Tool", 5, new LicenseKeyProductFeature[0]);
        // The product overload fails on the licensee too, before the product is compared.
        Assert.Equal(Corrupted, Assert.Throws<LicenseKeyException>(() => LicenseKey.CheckLicense(product)).Message);
    }

    [Fact]
    public void CheckLicenseAfterFailedLoadSaysNotLoaded()
    {
        Load("not xml");
        // A load that fails this early leaves nothing loaded.
        Assert.Equal("License file not loaded.", Assert.Throws<LicenseKeyException>(() => LicenseKey.CheckLicense()).Message);
    }
}
