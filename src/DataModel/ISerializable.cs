/*
 * Objects that save to a Writer, load from a Reader, and supply a New instance.
 */
namespace DataModel
{
	public interface ISerializable
	{
		ISerializable New();
		void Serialize(Writer w);
		void Deserialize(Reader r);
	}
}
