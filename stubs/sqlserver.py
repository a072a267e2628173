# A stand-in for SQL Server on localhost:1433: SQLite runs each batch on the file named after the database.
import socketserver, sqlite3, struct


class Session(socketserver.StreamRequestHandler):
    def handle(self):
        while True:
            header = self.rfile.read(8)
            if not header:
                return  # the client has gone
            kind, length = struct.unpack('>B1xH4x', header)
            body = self.rfile.read(length - 8)
            if kind == 0x12:  # PRELOGIN: no encryption
                answer = struct.pack('>BHHBB', 1, 6, 1, 0xFF, 2)
            elif kind == 0x10:  # LOGIN7: LOGINACK (TDS 7.4) and DONE
                offset, length = struct.unpack_from('<HH', body, 68)
                self.database = body[offset:offset + 2 * length].decode('utf-16le')
                answer = struct.pack('<BHBIB4xB12x', 0xAD, 10, 1, 0x04000074, 0, 0xFD)
            else:  # SQL batch, after its ALL_HEADERS
                answer = self.run(body[struct.unpack_from('<I', body)[0]:].decode('utf-16le'))
            self.wfile.write(struct.pack('>BBH4x', 4, 1, len(answer) + 8) + answer)

    # COLMETADATA (NVARCHAR columns), ROWs and DONE.
    def run(self, query):
        cursor = sqlite3.connect(self.database).execute(query)
        rows = cursor.fetchall()
        answer = struct.pack('<BH', 0x81, len(cursor.description))
        for column in cursor.description:
            name = column[0].encode('utf-16le')
            answer += struct.pack('<IHBH5BB', 0, 1, 0xE7, 8000, 9, 4, 0xD0, 0, 0x34, len(name) // 2) + name
        for row in rows:
            answer += b'\xD1'
            for value in row:
                data = str(value).encode('utf-16le')
                answer += b'\xFF\xFF' if value is None else struct.pack('<H', len(data)) + data
        return answer + struct.pack('<BHHQ', 0xFD, 0x10, 0, len(rows))


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('localhost', 1433), Session).serve_forever()
