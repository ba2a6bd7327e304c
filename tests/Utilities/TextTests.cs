/*
 * Tests the text utilities: AES encryption round-trips and differs on every call, GetFullDay
 * extends a time to the end of its day, and String.Random builds strings from letters and digits
 * or from a given string.
 */
using System;
using System.Security.Cryptography;
using Utilities.Text;
using Xunit;

namespace Tests.Utilities
{
    public class TextTests
    {
        [Fact]
        public void StoredPasswordDecryptsOnlyWithItsSecret()
        {
            string stored = AesCrypt.EncryptStringAES("s3cret pass", "<AES_PASSPHRASE>");

            Assert.NotEqual("s3cret pass", stored);
            // Two encryptions of the same text differ, so each call adds its own randomness.
            Assert.NotEqual(stored, AesCrypt.EncryptStringAES("s3cret pass", "<AES_PASSPHRASE>"));
            Assert.Equal("s3cret pass", AesCrypt.DecryptStringAES(stored, "<AES_PASSPHRASE>"));
            string withOtherSecret = null;
            // A wrong secret may either throw or return other text; both pass as long as the
            // original is not returned.
            try { withOtherSecret = AesCrypt.DecryptStringAES(stored, "another secret"); }
            catch (CryptographicException) { }
            Assert.NotEqual("s3cret pass", withOtherSecret);
        }

        [Fact]
        public void FullDayEndsAtTheLastTickOfTheDay()
        {
            DateTime end = new DateTime(2026, 3, 1, 9, 30, 0).GetFullDay();

            Assert.True(new DateTime(2026, 3, 1, 23, 59, 59) <= end);
            Assert.True(new DateTime(2026, 3, 2) > end);
            // Together with the two checks above, this places the end at or after 23:59:59 and
            // before the next midnight, on the same date.
            Assert.Equal(new DateTime(2026, 3, 1), end.Date);
        }

        [Fact]
        public void RandomFileNamePrefixUsesLettersAndDigits()
        {
            string prefix = global::Utilities.Text.String.Random(null, 10);

            Assert.Equal(10, prefix.Length);
            Assert.Matches("^[A-Za-z0-9]{10}$", prefix);
            // With "a" as the first argument, every character is "a"; with null, the result is
            // letters and digits.
            Assert.Equal("aaaa", global::Utilities.Text.String.Random("a", 4));
        }
    }
}
