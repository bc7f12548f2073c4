// Namespaces the parts import without taking anything from them.

namespace Report
{
}
