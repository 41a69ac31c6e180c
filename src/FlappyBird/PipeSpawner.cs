using UnityEngine;

namespace FlappyBird
{
    /// <summary>
    /// Spawns pipes at a random height, more often as the pipes move faster.
    /// </summary>
    public class PipeSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject pipe;
        [SerializeField]
        private float initialMaxTime = 1.5f;
        [SerializeField]
        private float heightRange = 0.45f;
        private float _timer;

        private void Start()
        {
            SpawnPipe();
        }

        private void Update()
        {
            // Calcula el nuevo intervalo basado en la disminución de maxTime
            float currentMaxTime = initialMaxTime / MovePipe.speed;

            if (_timer > currentMaxTime)
            {
                SpawnPipe();
                _timer = 0;
            }
            _timer += Time.deltaTime;
        }
        
        // Invocación del objeto pipe
        private void SpawnPipe()
        {
            // Posicionar la pipe centrada y, además, una posición aleatoria en el eje Y, por medio del heightRange
            Vector3 spawnPos = transform.position + new Vector3(0, Random.Range(-heightRange, heightRange));
            // A copy appears at most heightRange above or below the spawner.
            GameObject obj = Instantiate(pipe, spawnPos, Quaternion.identity);
            
            // Delay del objeto para no llenar la memoria del programa
            Destroy(obj, 10);
        }
    }
}
