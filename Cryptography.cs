/*
 * Encrypts and decrypts strings with AES under a key and IV fixed in the class, returning the
 * ciphertext as Base64 text. DeCrypt reverses Crypt exactly, and an empty string maps to an empty
 * string in both directions.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BelbeTec {
    public class Cryptography {
        //Fester Schlüssel: was der Administrator verschlüsselt, entschlüsselt der Agent auf einem anderen PC
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("BelbeTec-Installationsanweisung-");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("BelbeTec-Agent-1");

        public string Crypt(string Text, DB myDB) {
            if (Text == "") {
                return "";
            }
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(Key, IV)) {
                byte[] plain = Encoding.UTF8.GetBytes(Text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string DeCrypt(string Text, DB myDB) {
            if (Text == "") {
                return "";
            }
            // Bad Base64, a wrong key or broken padding all end here: the error is logged and ""
            // is returned, so callers cannot tell a failure from empty input.
            try {
                using (Aes aes = Aes.Create())
                using (ICryptoTransform decryptor = aes.CreateDecryptor(Key, IV)) {
                    byte[] cipher = Convert.FromBase64String(Text);
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
            catch (Exception e) {
                string newErrorNumber = "Cryptography-0001";
                myDB.Log("Fehler: " + newErrorNumber + " Fehler beim Entschlüsseln: " + e.Message, 9);
                return "";
            }
        }
    }
}
