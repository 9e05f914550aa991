/*
 * Checks the tune badge counts. Category counts the selected car's new products of one type, and
 * CategoryParent counts all types.
 */
using UnityEngine.UI;
using Xunit;

public class NewItemsSetterTests : MenuTest
{
    [Fact]
    public void BadgesCountNewProductsAndRecountOnClickAndCarLoad()
    {
        LoadMenu();
        Text engine = Badge(NewItemsSetter.ButtonType.Category, 0);
        Text all = Badge(NewItemsSetter.ButtonType.CategoryParent, 0);
        Assert.Equal("2", engine.text);
        // Car 0 has two Engine products and one Turbo, which gives 2 and 3.
        Assert.Equal("3", all.text);

        manager.TuneItemClicked(0, Engine, 0);
        manager.TuneItemClicked(0, Engine, 1);
        EventManager.TuneProductClickedForNewItemChange(Engine);
        Assert.Equal("0", engine.text);
        Assert.False(engine.transform.parent.gameObject.activeSelf);
        Assert.Equal("1", all.text);

        carSelector.GoToCar(1);
        Assert.Equal("1", engine.text);
        Assert.True(engine.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void ProductLockedAtThePilotLevelIsNotCounted()
    {
        LoadMenu();
        carSelector.GoToCar(1);
        // Car 1's Turbo products are at levels 1 and 5; only the first counts.
        Assert.Equal("1", Badge(NewItemsSetter.ButtonType.Category, 1).text);
    }
}
