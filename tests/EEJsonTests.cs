using System.IO;
using UnityEngine;
using Xunit;

public class EEJsonTests
{
	// A request built as BackpackManager.UseGoods builds it, sent as DataBase.Data, and its reply read back.
	[Fact]
	public void UseGoodsRequestRoundTripsAndItsReplyIsRead()
	{
		Goods goods = new Goods { id = "1001", baseId = "2001" };
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 400003);
		json.setValue("itemId", goods.id);
		json.setValue("heroId", 0);
		UseGoodsInfo info = new UseGoodsInfo(json, goods);

		EEJson sent = EEJsonCreator.parse(info.Data);
		Assert.Equal(400003, sent.getInt("c"));
		Assert.Equal("1001", sent.getString("itemId"));
		Assert.Equal(0, sent.getInt("heroId"));

		// Replies may quote their numbers.
		info.ResultData = "{\"c\":\"400004\",\"rs\":1}";
		Assert.Equal(400004, info.C);
		Assert.True(info.IsResultTrue());
	}

	// The item table mixes quoted and bare numbers; initGoodsData reads both, also for the MiJi rule.
	[Fact]
	public void GoodsTableRowsMixingNumbersAndStringsAreRead()
	{
		string folder = Path.Combine(Path.GetTempPath(), "eejson-tests");
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "ItemTemplate.txt"),
			"[{\"baseId\":2001,\"name\":\"秘籍\",\"itemType\":\"1\",\"subType\":4,\"qual\":\"3\",\"jg\":150},"
			+ "{\"baseId\":\"2002\",\"name\":\"残页\",\"itemType\":4,\"subType\":\"3\",\"effect\":\"77\",\"num\":\"x\"}]");
		string oldFolder = Resources.Folder;
		Resources.Folder = folder;
		try
		{
			GameData.initGoodsData(Resources.Load("ItemTemplate") as TextAsset);
		}
		finally
		{
			Resources.Folder = oldFolder;
		}

		Goods book = GameData.allGoods["2001"];
		Assert.Equal("秘籍", book.name);
		Assert.Equal(3, book.qual);
		Assert.Equal(150, book.jg);
		Assert.Same(book, Assert.Single(GameData.allMiJiGoods));
		Goods page = GameData.allGoods["2002"];
		Assert.Equal(0, page.num);
		Assert.Same(page, Assert.Single(GameData.allMiJiGoodsPart["77"]));
	}

	// Mail attachments carry a bare number as value for currencies and an object for items.
	[Fact]
	public void MailAttachmentValueIsReadAsScalarOrObject()
	{
		EEJson reply = EEJsonCreator.parse("{\"rs\":1,\"attachs\":[{\"attachType\":3,\"value\":500},"
			+ "{\"attachType\":\"1\",\"value\":{\"id\":\"9\",\"baseId\":2001,\"num\":\"2\"}}]}");
		MessageForReceive_GetItem receive = new MessageForReceive_GetItem();
		Assert.True(receive.Receive(reply));

		Assert.Equal(500, receive.items[0].value.getInt());
		Assert.Equal("500", ((EEJson_SimpleJSON)receive.items[0].value).mData.Value);
		Assert.Equal(1, receive.items[1].attachType);
		Goods goods = new Goods();
		goods.fromJson(receive.items[1].value);
		Assert.Equal("2001", goods.baseId);
		Assert.Equal(2, goods.num);
	}

	// GetGoodsFromJson tells an item object from an empty string or a missing key through getString().
	[Fact]
	public void GetGoodsFromJsonIsNullOnlyForMissingOrEmptyEntry()
	{
		EEJson reply = EEJsonCreator.parse("{\"item\":{\"baseId\":\"2001\"},\"none\":\"\"}");
		Assert.Equal("2001", Goods.GetGoodsFromJson(reply, "item").baseId);
		Assert.Null(Goods.GetGoodsFromJson(reply, "none"));
		Assert.Null(Goods.GetGoodsFromJson(reply, "missing"));
	}
}
