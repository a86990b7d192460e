/// <summary>
/// A set of on/off flags kept as int units of 32 flags each; flag 33 is bit 1 of unit 1.
/// </summary>
public class Flag
{
	int[] units_;
	
	public Flag(uint num)
	{
		units_ = new int[num];
	}
	
	public void FlagOn(int id)
	{
		units_[id / 32] |= 1 << (id % 32);
	}
	
	public void FlagOff(int id)
	{
		units_[id / 32] &= ~(1 << (id % 32));
	}
	
	public bool isFlagOn(int id)
	{
		return (units_[id / 32] & (1 << (id % 32))) != 0;
	}
	
	public int getByteValue(int idx)
	{
		return units_[idx];
	}
	
	public void setByteValue(int idx, int val)
	{
		units_[idx] = val;
	}
}
