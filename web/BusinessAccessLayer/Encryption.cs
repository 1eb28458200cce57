/// <summary>The project's Encryption calls (terminal connection strings, licence files, the report viewer's query
/// values): the same cipher as Cryptographys.Cryptography.</summary>
public class Encryption
{
    public static string Decrypt(string cipherText, string key)
    {
        return Cryptographys.Cryptography.Decrypt(cipherText, key);
    }
}
