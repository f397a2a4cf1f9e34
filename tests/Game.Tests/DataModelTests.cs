/*
 * Checks the DataModel Writer and Reader on a two-entry GuangKaiDatas sample. Values round-trip
 * with and without gzip, a cut stream throws EndOfStreamException, and a bad object tag or list
 * length throws SerializationException.
 */
using System.Collections.Generic;
using System.IO;
using DataModel;
using Xunit;

public class DataModelTests
{
	static GuangKaiDatas Sample()
	{
		GuangKaiDatas d = new GuangKaiDatas();
		d.DefaultGuangKaiID = 7;
		d.datas = new List<GuangKaiData>();
		d.datas.Add(new GuangKaiData { ID = 7, InitIsLock = false, IsAttackSucess = true, Stars = 3 });
		d.datas.Add(new GuangKaiData { ID = 8, InitIsLock = true });
		return d;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BytesRoundTripWithAndWithoutGzip(bool gzip)
	{
		byte[] bytes = Writer.WriteToBytes(Sample(), gzip);
		// 0x1f 0x8b are the gzip magic bytes, so the first two bytes show whether compression was
		// applied.
		Assert.Equal(gzip, bytes[0] == 0x1f && bytes[1] == 0x8b);

		// The same read call handles both forms, so the reader must detect gzip by itself. It
		// fills a fresh instance and returns it as an object to cast.
		GuangKaiDatas back = (GuangKaiDatas)Reader.ReadFromBytes(new GuangKaiDatas(), bytes);

		Assert.Equal(7, back.DefaultGuangKaiID);
		Assert.Equal(2, back.datas.Count);
		Assert.True(back.datas[0].IsAttackSucess);
		Assert.Equal(3, back.datas[0].Stars);
		Assert.True(back.datas[1].InitIsLock);
	}

	[Fact]
	public void TruncatedInputEndsTheStream()
	{
		byte[] bytes = Writer.WriteToBytes(Sample());
		// Drops the last three bytes, so the reader runs out partway through the data.
		byte[] cut = new byte[bytes.Length - 3];
		System.Array.Copy(bytes, cut, cut.Length);

		Assert.Throws<EndOfStreamException>(() => Reader.ReadFromBytes(new GuangKaiDatas(), cut));
	}

	[Fact]
	public void UnknownTagsAreRefused()
	{
		// An object tag other than -1 or 1, and a list length past the bound.
		Reader r = new Reader(new MemoryStream(new byte[] { 0xFE }));
		Assert.Throws<SerializationException>(() => r.Read(new CommonData()));

		// These four bytes are read as a list length; because it is past the reader's bound,
		// ReadList throws instead of reading elements.
		Reader list = new Reader(new MemoryStream(new byte[] { 0xFF, 0xFF, 0xFF, 0x7F }));
		Assert.Throws<SerializationException>(() => list.ReadList<GuangKaiData>(new GuangKaiData()));

		// 0xFF as a signed byte is -1, the tag that reads back as a null object.
		Assert.Null(new Reader(new MemoryStream(new byte[] { 0xFF })).Read(new CommonData()));
	}
}
