using System.IO;
using Xunit;

public class ChartToolTests
{
	[Fact]
	public void ChartCheckNamesTheRemovedAndTheAddedRow()
	{
		string root = HostRun.NewPlayerData();
		string oldDir = Path.Combine(root, "old"), newDir = Path.Combine(root, "new");
		Directory.CreateDirectory(oldDir);
		Directory.CreateDirectory(newDir);
		// Old ids are the save ids SaveIDs2NewIDs maps (CoffeeTable 0x...00ac is 60 now); TeaTable is gone and
		// Lamp is new. The tool looks for new ids only when the new file has more lines (here its final newline).
		File.WriteAllText(Path.Combine(oldDir, "FURNITURECHART.txt"), "id,name\n0x512bd78f001c00ac,CoffeeTable\n0x512bd78f001c00b6,TeaTable");
		File.WriteAllText(Path.Combine(newDir, "FURNITURECHART.txt"), "id,name\n60,CoffeeTable\n9999,Lamp\n");

		string log = HostRun.Run(root, "chart " + oldDir + " " + newDir + " FurnitureChart\nquit\n");

		Assert.Contains("New ID: 60 60,CoffeeTable", log);
		Assert.Contains("Old ID: 0x512bd78f001c00b6 Not Found", log);
		Assert.Contains("New Def: 9999 9999,Lamp", log);
		Assert.DoesNotContain("Old ID: 0x512bd78f001c00ac Not Found", log);
	}
}
