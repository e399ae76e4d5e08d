// Namespaces that files only name in a using, with no type of theirs used; declared here so the usings resolve.
namespace iRobi.Unity { } namespace iRobi.MODBUS { } namespace com.faith.iRobi { } namespace Miyamasu { } namespace Game { }
