using Xunit;

public class NetMangeTests
{
	// Every game-server reply is read through UnzipString, and the client's own gzip goes through ZipString.
	[Fact]
	public void ZipThenUnzipGivesBackTheText()
	{
		string text = "{\"c\":100002,\"rs\":1,\"name\":\"侠客\"}";
		byte[] zipped = NetMange.ZipString(text);
		Assert.Equal(0x1f, zipped[0]);
		Assert.Equal(0x8b, zipped[1]);
		Assert.Equal(text, NetMange.UnzipString(zipped));
	}
}
