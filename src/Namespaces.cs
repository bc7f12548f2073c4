// Namespaces the parts import although no type of theirs lives there.

namespace Report
{
}

namespace ClsSv
{
}

namespace DrareNo.Processors
{
}

namespace DrareNo.UI.Popup
{
}

namespace DrareNo.SETLINE2.Measurement
{
}

namespace DrareNo.SETLINE2.UnitPool
{
}

namespace Modbus
{
}

namespace DrareNo.SETLINE2.Devices.ZENRETIX_TELIS_9000_PHO_props
{
}
