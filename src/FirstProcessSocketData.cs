///SocketConnector的第一道数据预处理回调函数。该多用于数据校验、预处理自定义的协议等。
///
///它应当被注册到SocketConnector中，在SocketConnector连接到服务器并收到一个完整的socket packet时调用，
///如果它返回一个object，SocketConnector会向后续的处理数据的push此object，如果返回null则会抛弃整个数据包。
///
///参数sData为socket包数据的内容。
public delegate object FirstProcessSocketData(SocketData sData);
