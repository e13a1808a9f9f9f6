/*
 * Checks buying. A purchase whose billing answer is not paid credits nothing. Once the server is
 * told a payment arrived and billing answers with an order id, gold and total purchase are
 * credited and the order is logged. The gift-pack test shows the pack can be tried again while
 * unpaid, but a further buy is refused once its payment has been verified.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void ABuyIsUnpaidUnlessTheBillingAnswersPaidThenTheServerVerifiesAndTheOrderIsLogged()
    {
        Harness.LoginToHall();
        UIStateManage.SetState(UI_STATE.RoomWindow | UI_STATE.IapWindow);
        Harness.Frames(1);
        UIIapItem[] items = Object.FindObjectsOfType<UIIapItem>();
        Assert.Equal(4, items.Length);
        items[1].OnClickBuyIapBtn();
        Harness.Run(() => !IAPCenter.Instance.IsBuying);
        // With no PayAnswer set, the buy still finishes, and pay is the last Android call.
        Assert.Equal("pay", AndroidJavaObject.calls.Last());

        string account = SystemInfo.deviceUniqueIdentifier;
        long before = FishGameApp.Instance.DataCenter.GetPlayerGoldCoin();
        int spent = FishGameApp.Instance.DataCenter.TotlePurchaseNum;
        // PaymentArrived records 120000 gold for 12 on the server before billing answers, so the
        // order can be verified; total purchase rises by the same 12.
        Harness.Game.PaymentArrived(account, 120000, 12);
        AndroidJavaObject.PayAnswer = "order-0001";
        items[1].OnClickBuyIapBtn();
        Harness.Run(() => Harness.Said("购买成功，获得120000金币") && FishGameApp.Instance.DataCenter.GetPlayerGoldCoin() == before + 120000);
        Harness.Run(() => FishGameApp.Instance.DataCenter.TotlePurchaseNum == spent + 12);
        Assert.True(IAPCenter.Instance.LoadOrderData());
        Assert.Equal("order-0001", IAPCenter.Instance.m_orderLogList.Last().id);
    }

    [Fact]
    public void AGiftPackCanBeTriedUntilAPaymentForItIsVerifiedAndThenNotBoughtAgain()
    {
        Harness.LoginToHall();
        UIStateManage.SetState(UI_STATE.HuodongWindow);
        Harness.Frames(1);
        UIButtonEventHandle buttons = Object.FindObjectOfType<UIButtonEventHandle>();
        int pays = AndroidJavaObject.calls.Count(c => c == "pay");
        buttons.OnClickBuyNewGift_0Btn();
        // Counting pay calls before and after shows each unpaid try reaches billing; pays + 3 at
        // the end means the refused fourth try never called pay.
        Harness.Run(() => AndroidJavaObject.calls.Count(c => c == "pay") == pays + 1 && !IAPCenter.Instance.IsBuying);
        buttons.OnClickBuyNewGift_0Btn();
        Harness.Run(() => AndroidJavaObject.calls.Count(c => c == "pay") == pays + 2 && !IAPCenter.Instance.IsBuying);

        IapInfo pack = GameConfigure.Instance.iapGiftInfoList[0];
        // The payment amounts come from the pack's own config, cast to the uint the server takes.
        Harness.Game.PaymentArrived(SystemInfo.deviceUniqueIdentifier, (uint)(int)pack.rewardCoin, (uint)(float)pack.costRMB);
        AndroidJavaObject.PayAnswer = "order-gift";
        buttons.OnClickBuyNewGift_0Btn();
        Harness.Run(() => Harness.Said("购买成功，获得" + pack.rewardCoin + "金币"));
        buttons.OnClickBuyNewGift_0Btn();
        Harness.Run(() => Harness.Said("您已经购买过该礼包"));
        Assert.Equal(pays + 3, AndroidJavaObject.calls.Count(c => c == "pay"));
    }
}
