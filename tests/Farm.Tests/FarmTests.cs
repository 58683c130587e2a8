using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FarmTests
{
    [Fact]
    public void withNoHostThePlotsShowTheSamplePlots()
    {
        Engine.reset();
        GameObject root = new GameObject("root");
        GameObject form = new GameObject("Form_land");
        form.transform.parent = root.transform;
        form.AddComponent<FarmControl>();
        LandControl[] lands = new[] { "白菜", "玉米" }.Select(crop =>
        {
            GameObject plot = new GameObject(crop) { tag = crop };
            plot.transform.parent = form.transform;
            LandControl land = plot.AddComponent<LandControl>();
            foreach (var field in typeof(LandControl).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
            {
                GameObject view = new GameObject(field.Name);
                view.transform.parent = plot.transform;
                field.SetValue(land, field.FieldType == typeof(Text) ? view.AddComponent<Text>() : view);
            }
            return land;
        }).ToArray();

        Engine.run(1.1f);

        Assert.True(lands[0].waterView.activeSelf && lands[0].fruit_timeTv.gameObject.activeSelf);
        Assert.Equal("00:18:29", lands[0].fruit_timeTv.text);
        Assert.True(lands[1].paiziView.activeSelf && !lands[1].yellowLand.activeSelf);
        Assert.Equal("解锁玉米", lands[1].unLock_nameTv.text);
        Assert.Equal("300", lands[1].unLock_priceTv.text);
    }
}
