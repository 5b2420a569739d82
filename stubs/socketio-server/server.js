// Stand-in for the game's socket.io server: greets each client with a "news" event, prints each
// "my other event" it gets and sends it back as "news". Listens on the loopback port in PORT.
const http = require('http');
const { Server } = require('socket.io');

const server = http.createServer();
const io = new Server(server);
io.on('connection', (socket) => {
  socket.emit('news', { hello: 'world' });
  socket.on('my other event', (data) => {
    console.log(data);
    socket.emit('news', data);
  });
});
server.listen(Number(process.env.PORT || 3000), '127.0.0.1', () => console.log('listening on ' + server.address().port));
