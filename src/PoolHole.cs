/*
 * A pocket: inherited x and y are its center, width its diameter.
 */
using System.Collections;using System.Collections.Generic; 
public class PoolHole : PoolObject
{
	protected float angle;
    public PoolHole()
	{

	}
}
