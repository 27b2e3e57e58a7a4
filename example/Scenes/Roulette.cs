/*
 * Builds the prize roulette: six card prefabs, a RoulleteController that gets every card plus a
 * list of winnable ones, its spin curve and sounds, then a pointer image and two claim buttons
 * bound to the controller.
 */
using System.Linq;
using UnityEngine;
using static Kit;

public static partial class Scenes
{
    /// <summary>The prize roulette: a strip of cards scrolled under the pointer, the claim buttons, the currency bar.</summary>
    public static void Roulette()
    {
        MainCamera();
        GameObject canvas = Ui("Canvas");
        ItemRoulette[] cards =
        {
            RouletteCard(ItemRouletteType.Coins, 50), RouletteCard(ItemRouletteType.Coins, 100),
            RouletteCard(ItemRouletteType.Coins, 250), RouletteCard(ItemRouletteType.Diamonds, 5),
            RouletteCard(ItemRouletteType.Diamonds, 10), RouletteCard(ItemRouletteType.Character, 0),
        };
        GameObject frame = Ui("Roulette", canvas);
        RoulleteController roulette = Add<RoulleteController>(Obj("RoulleteController"), r =>
        {
            r.ItemsAvaliable = cards;
            // Indices 1, 3, 2, 4, 5 pick Coins 100, Diamonds 5, Coins 250, Diamonds 10 and
            // Character; card 0, Coins 50, is never among them.
            r.ItemsToWin = new[] { 1, 3, 2, 4, 5 }.Select(i => cards[i]).ToArray();
            r.itemsContainer = Ui("ItemsContainer", frame);
            r.MaxItemsToCompleteRoulette = 90;
            // Speed goes from 0 to 1, with tangent 2 at the start and 0 at the end.
            r.SpeedCurve = new AnimationCurve(new Keyframe(0, 0, 0, 2), new Keyframe(1, 1, 0, 0));
            r.animatorRoullete = Add<Animator>(frame);
            r.Audio = Audio(r.gameObject);
            r.sndRoulette = Clip("RouletteTick", 0.1f);
            r.sndWin = Clip("Win");
            r.sndCoins = Clip("Coins");
        });
        Img("Pointer", frame);
        roulette.btnClaim = Btn("ButtonClaim", canvas, roulette.btnClaim_clicked);
        roulette.btnClaimX2 = Btn("ButtonClaimX2", canvas, roulette.btnClaimVideo_clicked);
        CurrencyBarObject(canvas);
    }

    /// <summary>A card prefab: its kind and amount, the amount's label and the animator that selects or fades it.</summary>
    static ItemRoulette RouletteCard(ItemRouletteType type, int amount)
    {
        // A positive amount joins the prefab name, as in CardCoins50; Character with 0 gives
        // CardCharacter.
        GameObject card = Engine.Prefab("Card" + type + (amount > 0 ? amount.ToString() : ""));
        Add<Animator>(card);
        return Add<ItemRoulette>(card, c =>
        {
            c.type = type;
            c.Ammount = amount;
            // The label starts with the type's name.
            c.txtAmount = Txt("Amount", card, type.ToString());
        });
    }
}
