using System;
using System.Security.Cryptography;
using System.Text;

// Decrypts the old save (Easy Save 2 "public_data.dat"): base64 text of AES-256-CBC
// (PKCS7 padding) with the game's own key and IV below, over UTF-8 "key=value\n" lines.
public static class AES
{
	public const string Key = "mOnStErGuNnEr_pUbLiC_dAtA_kEy_32";
	public const string IV = "gUnNeR_iV_16byte";

	// the plain text, or an empty string when the input is not such a cipher text
	public static string Decrypt(string base64)
	{
		if (base64 == null)
			return string.Empty;

		try {
			byte[] data = Convert.FromBase64String(base64);

			using (Aes aes = Aes.Create()) {
				aes.Key = Encoding.UTF8.GetBytes(Key);
				aes.IV = Encoding.UTF8.GetBytes(IV);
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;

				using (ICryptoTransform decryptor = aes.CreateDecryptor()) {
					byte[] plain = decryptor.TransformFinalBlock(data, 0, data.Length);
					return Encoding.UTF8.GetString(plain);
				}
			}
		} catch (FormatException) {
			return string.Empty;
		} catch (CryptographicException) {
			return string.Empty;
		}
	}
}
