/*
 * A BaseVO that carries a list of BlackListItemVO entries in blackList.
 */
using System.Collections.Generic;

public class GetBlackListVO : BaseVO
{
	public List<BlackListItemVO> blackList;
}
