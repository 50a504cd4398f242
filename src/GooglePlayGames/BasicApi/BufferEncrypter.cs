/*
 * Callback taking a direction flag and a buffer, and returning the resulting bytes.
 */
namespace GooglePlayGames.BasicApi
{
	public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
