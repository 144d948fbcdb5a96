using Microsoft.Data.SqlClient;

namespace Elojegyzes.Models
{
    public partial class Model
    {


    }
}
