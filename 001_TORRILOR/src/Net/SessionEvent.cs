/*
 * Session handlers for plain sender events, received message batches and each sent message.
 */
using System.Collections.Generic;

namespace TORRILOR.Net
{
  public delegate void SessionEvent( object sender, Session source );
  public delegate void SessionMsgRecEvent( Session source, IEnumerable<IMsgReadable> msgs );
  public delegate void SessionMsgSndEvent( Session source, IMsgWriteable msg );
}
