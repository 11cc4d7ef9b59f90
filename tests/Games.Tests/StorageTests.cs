/*
 * Points Application.persistentDataPath at a new temp folder for each test, then restores it and
 * deletes the folder on Dispose. The tests check that AndroidSecondaryStorage stores values as
 * Base64 of their UTF-8 bytes in a file named after the key. They also check that a missing or
 * undecodable file gives the default, and that a bad name throws FormatException without creating
 * files.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StorageTests : IDisposable
{
	readonly string saved = Application.persistentDataPath;
	/// <summary>
	/// The GUID in "N" form gives each test instance its own folder, and xUnit makes one instance
	/// per test.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "storage-" + Guid.NewGuid().ToString("N"));

	public StorageTests()
	{
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		Application.persistentDataPath = saved;
		Directory.Delete(folder, true);
	}

	[Fact]
	public void SetKeyStoresBase64UnderTheTrimmedName()
	{
		Assert.False(AndroidSecondaryStorage.Exists("best score"));
		AndroidSecondaryStorage.SetKey(" best score ", "ñandú 12");
		// " best score " is trimmed and its inner space becomes an underscore, so the file is
		// "best_score". Reads by "best score" reach the same file.
		Assert.True(AndroidSecondaryStorage.Exists("best_score"));
		Assert.Equal("ñandú 12", AndroidSecondaryStorage.GetKey("best score", "none"));
		Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("ñandú 12")), File.ReadAllText(Path.Combine(folder, "best_score")));
	}

	[Fact]
	public void MissingOrUndecodableKeyGivesTheDefault()
	{
		Assert.Equal("none", AndroidSecondaryStorage.GetKey("missing", "none"));
		File.WriteAllText(Path.Combine(folder, "broken"), "not base64!");
		Assert.Equal("none", AndroidSecondaryStorage.GetKey("broken", "none"));
	}

	[Fact]
	public void NameWithABadCharacterThrows()
	{
		Assert.Throws<FormatException>(() => AndroidSecondaryStorage.SetKey("../up", "x"));
		Assert.Throws<FormatException>(() => AndroidSecondaryStorage.GetKey("a/b", "x"));
		// A name of only spaces also throws.
		Assert.Throws<FormatException>(() => AndroidSecondaryStorage.Exists("  "));
		// None of the rejected calls left a file or folder behind.
		Assert.Empty(Directory.GetFileSystemEntries(folder));
	}
}
