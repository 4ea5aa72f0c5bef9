/*
 * Encrypts and decrypts through separate Cryptography instances that share one DB, so the key must
 * come from the DB rather than from an instance. Input that is not valid ciphertext must give an
 * empty string and add exactly one error log row per call.
 */
using System.Data;
using Xunit;

namespace BelbeTec.Tests
{
    public class CryptographyTests
    {
        [Fact]
        public void PasswortDerEinenInstanzEntschluesseltDieAndere()
        {
            DB db = TestDB.New();
            string crypted = new Cryptography().Crypt("Geheim-äöü 123", db);

            Assert.NotEqual("Geheim-äöü 123", crypted);
            Assert.Equal("Geheim-äöü 123", new Cryptography().DeCrypt(crypted, db));
            // Empty input maps to an empty string in both directions.
            Assert.Equal("", new Cryptography().Crypt("", db));
            Assert.Equal("", new Cryptography().DeCrypt("", db));
        }

        [Fact]
        public void KeinChiffratGibtLeerUndLogtDenFehler()
        {
            DB db = TestDB.New();
            int logs = db.Logs.Rows.Count;

            Assert.Equal("", new Cryptography().DeCrypt("kein Chiffrat", db));
            Assert.Equal("", new Cryptography().DeCrypt("AAAAAAAAAAAAAAAAAAAAAA==", db));

            // The two failed calls add two log rows, one each. The newest row carries the error
            // code.
            Assert.Equal(logs + 2, db.Logs.Rows.Count);
            Assert.StartsWith("Fehler: Cryptography-0001", db.Logs.Rows[db.Logs.Rows.Count - 1][1].ToString());
        }
    }
}
