/*
 * Handles a dispatched socket message whose body is a pair of message id and ByteBuffer, passing
 * both to Util.CallMethod with "Network" and "OnSocket"; a null body is ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;


public class SocketCommand : ControllerCommand
{
    public SocketCommand() : base() { }

    public override void Execute(IMessage message)
    {
        object body = message.Body;
        if (body == null) {
            return;
        }

        KeyValuePair<int, ByteBuffer> item = (KeyValuePair<int, ByteBuffer>)body;

        int id = item.Key;
        ByteBuffer data = item.Value;
        Util.CallMethod("Network", "OnSocket", id, data);
    }
}
