/*
 * Tests of registry-backed configuration, each working under a fresh key in the current-user hive
 * that Dispose removes again. They cover how ConfigStorage shares and finds live RegistryConfig
 * stores by path. They also cover how the typed RegistryKey read and write extensions round-trip
 * each value kind, refuse a binary value of another type, fall back to defaults and delete values
 * written as null.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using FSLib.Windows.Config;
using Microsoft.Win32;
using Xunit;

public class ConfigTests : IDisposable
{
    readonly RegistryKey root = Registry.CurrentUser;
    /// <summary>
    /// A new GUID for each test class instance keeps tests from seeing each other's values.
    /// </summary>
    readonly string path = "Software\\FSLibTests\\" + Guid.NewGuid().ToString("N");

    public void Dispose()
    {
        // Passing false lets Dispose succeed when a test never created the key.
        root.DeleteSubKeyTree(path, false);
    }

    static RegistryConfig Open(RegistryKey root, string path) => (RegistryConfig)ConfigStorage.CreateRegistryConfig(root, path, true);

    [Fact]
    public void CreateRegistryConfigSharesLiveStoreForPathInAnyCaseAndOpensNewOneAfterDispose()
    {
        var first = Open(root, path);
        // While the first store is live, the same path in other letter case returns that very
        // instance.
        Assert.Same(first, Open(root, path.ToUpperInvariant()));

        first.Dispose();
        Assert.True(first.Disposed);
        // After Dispose the shared store is no longer returned and a new one is made.
        using var second = Open(root, path);
        Assert.NotSame(first, second);
        Assert.False(second.Disposed);
    }

    [Fact]
    public void ValueWrittenThroughStoreKeyReadsBackThroughTypedMethods()
    {
        using (var store = Open(root, path))
        {
            store.Key.WriteValue("Count", (int?)5);
            store.Key.WriteValue("Name", "report");
        }

        // A second store, opened with false, reads what the first store wrote before it was
        // disposed.
        using var reader = (RegistryConfig)ConfigStorage.CreateRegistryConfig(root, path, false);
        Assert.Equal(5, reader.Key.ReadInt32("Count"));
        Assert.Equal("report", reader.Key.ReadValue("Name", "none"));
    }

    [Fact]
    public void SecondLiveStoreForOnePathThrows()
    {
        using var first = new RegistryConfig(root, path, true);
        // Constructing RegistryConfig directly bypasses the shared lookup, so a second live store
        // for the same path, in any letter case, throws.
        Assert.Throws<InvalidOperationException>(() => new RegistryConfig(root, path.ToLowerInvariant(), true));
    }

    [Fact]
    public void GetConfigStorageIncludeSubReturnsPathAndChildrenButNotPrefixSibling()
    {
        using var parent = Open(root, path + "\\A\\B");
        using var child = Open(root, path + "\\A\\B\\C");
        using var sibling = Open(root, path + "\\A\\BC");

        // The lookup takes the full name, hive first, in lower case. A\BC shares the text prefix
        // A\B but is not below it, so only two stores match.
        var found = ConfigStorage.GetConfigStorageIncludeSub(Path.Combine(root.ToString(), path + "\\a\\b"));

        Assert.Equal(2, found.Count);
        Assert.Contains(parent, found);
        Assert.Contains(child, found);
    }

    static void WriteEachKind(RegistryKey key)
    {
        key.WriteValue("bool", (bool?)true);
        key.WriteValue("int", (int?)-7);
        key.WriteValue("long", (long?)(1L << 40));
        key.WriteValue("float", (float?)2.5f);
        key.WriteValue("string", "text");
        key.WriteValue("strings", new[] { "a", "b" });
        key.WriteValue("bytes", new byte[] { 1, 2, 3 });
        key.WriteDateTime("date", new DateTime(2024, 5, 6, 7, 8, 9));
        // The same Point type is stored once with false and once with true, and both values must
        // read back equal.
        key.WriteValue("xml", new Point(3, 4), false);
        key.WriteValue("binary", new Point(5, 6), true);
    }

    [Fact]
    public void TypedRegistryValuesRoundTripForEachKind()
    {
        using var key = root.CreateSubKey(path);
        WriteEachKind(key);

        Assert.True(key.ReadBool("bool"));
        Assert.True(key.ReadValue("bool", false));
        Assert.True(key.ReadValue<bool>("bool"));
        Assert.Equal(-7, key.ReadInt32("int"));
        Assert.Equal(-7, key.ReadValue("int", 0));
        Assert.Equal(1L << 40, key.ReadInt64("long"));
        Assert.Equal(1L << 40, key.ReadValue("long", 0L));
        Assert.Equal(2.5f, key.ReadSingle("float"));
        Assert.Equal(2.5f, key.ReadValue("float", 0f));
        Assert.Equal("text", key.ReadString("string"));
        Assert.Equal(new[] { "a", "b" }, key.ReadValue("strings", (string[])null));
        Assert.Equal(new byte[] { 1, 2, 3 }, key.ReadValue("bytes", (byte[])null));
        Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), key.ReadDateTime("date"));
        Assert.Equal(new Point(3, 4), key.ReadValue<Point>("xml"));
        Assert.Equal(new Point(5, 6), key.ReadValue<Point>("binary"));
    }

    [Fact]
    public void BinaryValueOfAnotherTypeIsRefusedBeforeItIsBuilt()
    {
        using var key = root.CreateSubKey(path);
        key.WriteValue("binary", new Size(5, 6), true);

        // A Size written in binary form must not be read as a Point.
        Assert.Throws<SerializationException>(() => key.ReadValue<Point>("binary"));
    }

    [Fact]
    public void MissingValuesReadAsDefaults()
    {
        using var key = root.CreateSubKey(path);
        var strings = new[] { "d" };
        var bytes = new byte[] { 9 };

        // For a missing value the nullable readers give null and ReadValue with a default returns
        // that default, the very same instance for arrays. ReadValue<T> without a default gives
        // default(T).
        Assert.Null(key.ReadBool("none"));
        Assert.Null(key.ReadInt32("none"));
        Assert.Null(key.ReadInt64("none"));
        Assert.Null(key.ReadSingle("none"));
        Assert.Null(key.ReadString("none"));
        Assert.Null(key.ReadDateTime("none"));
        Assert.True(key.ReadValue("none", true));
        Assert.Equal(3, key.ReadValue("none", 3));
        Assert.Equal(4L, key.ReadValue("none", 4L));
        Assert.Equal(1.5f, key.ReadValue("none", 1.5f));
        Assert.Equal("d", key.ReadValue("none", "d"));
        Assert.Same(strings, key.ReadValue("none", strings));
        Assert.Same(bytes, key.ReadValue("none", bytes));
        Assert.False(key.ReadValue<bool>("none"));
        Assert.Equal(Point.Empty, key.ReadValue<Point>("none"));
    }

    [Fact]
    public void NullValueDeletesEntry()
    {
        using var key = root.CreateSubKey(path);
        WriteEachKind(key);

        key.WriteValue("bool", (bool?)null);
        key.WriteValue("int", (int?)null);
        key.WriteValue("long", (long?)null);
        key.WriteValue("float", (float?)null);
        key.WriteValue("string", (string)null);
        key.WriteValue("strings", (string[])null);
        key.WriteValue("bytes", (byte[])null);
        key.WriteDateTime("date", null);
        key.WriteValue("xml", (object)null, false);
        key.WriteValue("binary", (object)null, true);
        // Writing null to a name that was never written does not throw, and after the other
        // deletions the key has no values left.
        key.WriteValue("absent", (string)null);

        Assert.Empty(key.GetValueNames());
    }
}
