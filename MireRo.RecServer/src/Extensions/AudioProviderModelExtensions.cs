/*
 * Maps an AudioProviderModel value to a new IAudioProvider: only MG4C is recognized, built over a
 * new DALSqlServer, and any other value returns null.
 */
using MireRo.Driver;
using MireRo.Driver.DataAccess;
using MireRo.Driver.Interfaces;
using MireRo.DAL;
using MireRo.ServerUtil.Enumeradores;

namespace MireRo.RecServer.Extensions
{
    public static class AudioProviderModelExtensions
    {
        public static IAudioProvider NewProviderByModel (this AudioProviderModel model)
        {
            switch (model)
            {
                case AudioProviderModel.MG4C:
                    return new MG4C(new DALSqlServer());
                default:
                    return null;
            }
        }
    }
}
