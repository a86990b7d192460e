/// <summary>
/// A set of on/off flags kept as byte units of eight flags each; flag 9 is bit 1 of byte 1.
/// </summary>
public class Flag
{
	byte[] bytes_;
	
	public Flag(uint num)
	{
		bytes_ = new byte[num];
	}
	
	public void FlagOn(int id)
	{
		bytes_[id / 8] |= (byte)(1 << (id % 8));
	}
	
	public void FlagOff(int id)
	{
		bytes_[id / 8] &= (byte)~(1 << (id % 8));
	}
	
	public bool isFlagOn(int id)
	{
		return (bytes_[id / 8] & (1 << (id % 8))) != 0;
	}
	
	public int getByteValue(int idx)
	{
		return bytes_[idx];
	}
	
	public void setByteValue(int idx, int val)
	{
		bytes_[idx] = (byte)val;
	}
}
