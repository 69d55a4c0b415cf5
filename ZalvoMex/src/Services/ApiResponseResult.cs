/*
 * Pairs a response status with its data; FileGameDataManager passes null data with every Failure.
 */
namespace ZalvoMex.Services
{
    public class ApiResponseResult<T>
    {
        private readonly ApiResponseStatus _status;

        private readonly T _data;

        public ApiResponseResult(ApiResponseStatus status, T data)
        {
            _status = status;
            _data = data;
        }

        public ApiResponseStatus Status => _status;

        public T Data => _data;
    }
}
