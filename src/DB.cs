using System.IO;
using UnityEngine;

// Persists the UserData store in a plain text file under Application.persistentDataPath.
public static class DB
{
	public const string FileName = "userdata.txt";

	public static void open()
	{
		string path = FilePath;

		UserData.FromText(File.Exists(path) ? File.ReadAllText(path) : string.Empty);
	}

	public static void save()
	{
		Directory.CreateDirectory(Application.persistentDataPath);

		File.WriteAllText(FilePath, UserData.ToText());
	}

	private static string FilePath {
		get {
			return Path.Combine(Application.persistentDataPath, FileName);
		}
	}
}
