using System.IO;
using Xunit;

[Collection("GameServer")]
public class J7ScratchTests
{
	[Fact]
	public void Make()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			string data = DenSave.NewDenPastTutorial();
			File.WriteAllText("/tmp/j7-den-path.txt", data);
		}
		finally { server.Stop(); }
	}
}
