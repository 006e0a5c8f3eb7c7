using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedProgressTests
{
    [Fact]
    public void PlayerBaseManagerWritesDefaultsThenReadsWhatWasSaved()
    {
        Host.Reset();
        PlayerPrefs.FilePath = null;
        PlayerPrefs.DeleteAll();
        Host.RegisterScene("INTRO", 0, () =>
        {
            var manager = new GameObject("Player").AddComponent<PlayerBaseManager>();
            manager.playerPrefKey = "PLAYER";
            manager.playerInfo.coin = 100;
        });
        Host.LoadScene("INTRO");
        Host.Run(0.1f);
        Assert.Contains("<coin>100</coin>", PlayerPrefs.GetString("PLAYER"));
        PlayerBaseManager.Instance.playerInfo.coin = 40;
        PlayerBaseManager.Instance.SaveData();

        Host.LoadScene("INTRO");
        Assert.Equal(40, PlayerBaseManager.Instance.playerInfo.coin);
    }
}
