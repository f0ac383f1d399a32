/*
 * A BaseVO that carries a list of NotificationItemVO entries in notifiactions.
 */
using System.Collections.Generic;

public class GetNotificatonVO : BaseVO
{
	public List<NotificationItemVO> notifiactions;
}
