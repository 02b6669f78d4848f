using UnityEngine;
using Xunit;

public class InterfaceTests
{
    [Fact]
    public void NoticeShowsItsTextForTwoSeconds()
    {
        World.Start();
        DialogMgr._Instance.ShowDialog("暂无广告");
        World.Do("wait 1.9");
        Assert.True(World.Shows("dialog"));
        Assert.Equal("暂无广告", DialogMgr._Instance.info.text);
        World.Do("wait 0.2");
        Assert.False(World.Shows("dialog"));
    }
}
