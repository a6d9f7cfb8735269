/*
 * Holds one collection entry's type, position, progress counts and completion flag.
 */
using System;

public class GetItemState
{
	public ITEM_OBJ_TYPE itemObjType;
	public int			 index;
	public float		 percent;
	public int			 cnt;
	public int			 cntMax;
	public Boolean		 complete;
}
