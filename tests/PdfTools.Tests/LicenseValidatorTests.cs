/*
 * Checks that LicenseValidator.VerifyKey rejects keys with a wrong prefix, part count, part length
 * or signature, and that IsProUnlocked stays false both with no licence file and with a file
 * holding a rejected key.
 */
using System.IO;
using PdfToolsWPF;
using Xunit;

namespace PdfTools.Tests
{
    public class LicenseValidatorTests
    {
        [Theory]
        [InlineData("XXXX-ABCD-EFGH-12345678-12345678")] // another prefix
        [InlineData("PDFT-ABCD-EFGH-12345678")]          // four parts
        [InlineData("PDFT-ABC-EFGH-12345678-12345678")]  // a part of the wrong length
        [InlineData("PDFT-ABCD-EFGH-00000000-00000000")] // right shape, signature does not match
        public void VerifyKey_RefusesKeysThatAreNotSigned(string key)
        {
            Assert.False(LicenseValidator.VerifyKey(key));
        }

        [Fact]
        public void IsProUnlocked_IsFalseWithoutALicenceFileAndWithABadKey()
        {
            // A fresh temp folder guarantees nothing exists at the licence path, so the first
            // check really covers the missing-file case.
            string dir = Directory.CreateTempSubdirectory().FullName;
            string path = Path.Combine(dir, "license.dat");
            try
            {
                LicenseValidator.InvalidateCache();
                Assert.False(LicenseValidator.IsProUnlocked(path));

                // Writing a rejected key to the same path turns the second check into the bad-file
                // case.
                File.WriteAllText(path, "PDFT-ABCD-EFGH-00000000-00000000");
                LicenseValidator.InvalidateCache();
                Assert.False(LicenseValidator.IsProUnlocked(path));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
