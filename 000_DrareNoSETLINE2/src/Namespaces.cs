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
