/*
 * Checks Offline.Format: each placeholder takes its argument, and the ratio is AC over SM as a
 * percent, 3/4 giving 75% and 0/0 giving 0%.
 */
using System;
using OffApplication;
using Xunit;

/// <summary>
/// Offline 的格式规则
/// </summary>
public class OfflineTests {
	[Fact]
	public void FormatFillsEveryFieldAndNoSubmissionsGiveZeroPercent() {
		Assert.Equal("hdu 1000 t b 3/4 75%", Offline.Format("%school% %id% %title% %textbody% %AC%/%SM% %ratio%", "1000", "hdu", "t", "b", 3, 4));
		Assert.Equal("0%", Offline.Format("%ratio%", "1", "hdu", "t", "", 0, 0));
	}
}
