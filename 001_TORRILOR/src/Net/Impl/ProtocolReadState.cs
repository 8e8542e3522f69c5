/*
 * Read cycle states that alternate read and process steps, first for the header and then for the
 * body.
 */
namespace TORRILOR.Net.Impl
{
  enum ProtocolReadState
  {
    None,
    ReadHeader,
    ProcessHeader,
    ReadBody,
    ProcessBody
  }
}
