/*
 * Tests SimpleJSON's JSONArray: the indexer for reads and writes, removal by index and by node,
 * plain and indented text, and binary output.
 */
using System.IO;
using SimpleJSON;
using Xunit;

public class JSONArrayTests
{
	[Fact]
	public void WritePastTheEndAppends()
	{
		var array = new JSONArray();
		JSONNode a = new JSONArray(), b = new JSONArray();
		// On an empty array, index 5 and index -1 both append, at positions 0 and 1. Index 0 then
		// replaces a, so b is stored twice.
		array[5] = a;
		array[-1] = b;
		array[0] = b;
		Assert.Equal(2, array.Count);
		Assert.Same(b, array[0]);
		Assert.Same(b, array[1]);
	}

	[Fact]
	public void OutOfRangeReadGivesALazyNodeThatAddsAnArrayOnFirstWrite()
	{
		var array = new JSONArray();
		JSONNode a = new JSONArray(), b = new JSONArray();
		// Reading past the end gives a JSONLazyCreator and adds nothing to the array.
		JSONNode lazy = array[3];
		Assert.IsType<JSONLazyCreator>(lazy);
		Assert.Equal(0, array.Count);
		// The first write through the lazy node adds a new array to the parent holding a. Index 7
		// is past its end, so b is appended as its element 1.
		lazy[0] = a;
		lazy[7] = b;
		Assert.Equal(1, array.Count);
		Assert.Equal(2, array[0].Count);
		Assert.Same(b, array[0][1]);
	}

	[Fact]
	public void RemoveTakesOutTheNode()
	{
		var array = new JSONArray();
		JSONNode a = new JSONArray(), b = new JSONArray(), c = new JSONArray();
		array.Add("", a);
		array.Add("", b);
		// Removing an index past the end returns null. Removing a node that is not in the array
		// (c) returns that node.
		Assert.Null(array.Remove(2));
		Assert.Same(a, array.Remove(0));
		Assert.Same(c, array.Remove(c));
		Assert.Same(b, array.Remove(b));
		Assert.Equal(0, array.Count);
	}

	static JSONArray Nested()
	{
		var inner = new JSONArray();
		inner[0] = new JSONArray();
		var array = new JSONArray();
		array[0] = new JSONArray();
		array[1] = inner;
		return array;
	}

	[Fact]
	public void ToStringPlainAndIndented()
	{
		Assert.Equal("[ [  ], [ [  ] ] ]", Nested().ToString());
		// With an empty prefix, each level is indented three more spaces and every bracket is on
		// its own line.
		Assert.Equal("[ \n   [ \n   ], \n   [ \n      [ \n      ]\n   ]\n]", Nested().ToString(""));
	}

	[Fact]
	public void SerializeWritesTagCountAndChildren()
	{
		var stream = new MemoryStream();
		Nested().Serialize(new BinaryWriter(stream));
		// Each array writes a byte 1 and then its child count as a little-endian Int32, followed
		// by its children. This gives outer [1,2,0,0,0], first child [1,0,0,0,0], second child
		// [1,1,0,0,0] and its child [1,0,0,0,0].
		Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 1, 0, 0, 0, 0, 1, 1, 0, 0, 0, 1, 0, 0, 0, 0 }, stream.ToArray());
	}
}
