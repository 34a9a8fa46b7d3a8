using Norlalix.Core.Presets;
using System.Threading;
using System.Threading.Tasks;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Quality search that brings an encode under a byte budget.
/// </summary>
public interface ITargetSizeSearch
{
    Task<TargetSizeResult> SearchAsync(DecodedImage image, IImageEncoder encoder,
        EncodeRequest template, long budgetBytes, TargetSizeRules rules, CancellationToken cancellationToken);
}
