/*
 * An IAudioclipRepository that adds no members of its own.
 */
using Fenremex.Core.Audio;

namespace Fenremex.TDD
{
    public class IAudioclipRepositoryMock : IAudioclipRepository
    {
    }
}
