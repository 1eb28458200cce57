/// <summary>Encrypted query-string values (issue 10): the project's one key, as Cryptographys.Cryptography uses it.</summary>
public partial class Encryption
{
    public static string Decrypt(string cipherText, string key)
    {
        return Cryptographys.Cryptography.Decrypt(cipherText, key);
    }
}
